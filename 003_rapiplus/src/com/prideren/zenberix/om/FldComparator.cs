using System;
using System.Collections;

namespace com.prideren.zenberix.om
{
    /**
     * Class FldComparator - orders fields by field id and then by the
     * bytes of their data. A shorter field that is a prefix of a longer
     * one sorts first.
     */
    internal class FldComparator : IComparer
    {
        /**
         * Constructor
         */
        public FldComparator()
        {
        }

        /**
         * Compares two fields
         *
         * @param oOne the first field
         * @param oTwo the second field
         * @return less than zero, zero or greater than zero as the first
         * field sorts before, with or after the second
         */
        public int Compare(Object oOne, Object oTwo)
        {
            // Both arguments must be OMField; any other type makes the cast throw
            // InvalidCastException.
            OMField oFieldOne = (OMField) oOne;
            OMField oFieldTwo = (OMField) oTwo;

            if (oFieldOne.PRO_iFieldId != oFieldTwo.PRO_iFieldId)
            {
                // Field id is the primary key, so data only decides between fields with the same
                // id.
                return oFieldOne.PRO_iFieldId - oFieldTwo.PRO_iFieldId;
            }

            // Compare the bytes both fields have in common
            //
            int iCommonLen = Math.Min(oFieldOne.PRO_iLen, oFieldTwo.PRO_iLen);
            for (int i = 0; i < iCommonLen; i++)
            {
                byte yOne = oFieldOne.PRO_ayData[oFieldOne.PRO_iOffSet + i];
                byte yTwo = oFieldTwo.PRO_ayData[oFieldTwo.PRO_iOffSet + i];
                if (yOne != yTwo)
                {
                    // Bytes compare as unsigned values 0..255, so 0x80 sorts after 0x7F.
                    return yOne - yTwo;
                }
            }

            // The common part is equal, so the length decides
            //
            if (oFieldOne.PRO_iLen == oFieldTwo.PRO_iLen)
            {
                return 0;
            }
            // Example: data {1,2} sorts before {1,2,0} because the shared two bytes match and the
            // shorter field wins.
            return (oFieldOne.PRO_iLen < oFieldTwo.PRO_iLen) ? -1 : 1;
        }
    }
}
