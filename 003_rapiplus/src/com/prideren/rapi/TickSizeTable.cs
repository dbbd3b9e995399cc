using System;
using System.Collections.Generic;
using System.Text;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// Holds the tick size rows stored under one key. Rows are exposed and searched only after the
    /// definition source has been set to Rp.
    /// </summary>
    class TickSizeTable
    {
        /// <summary>
        /// None means no definition has been applied yet. Rows, getRow and isComplete all key off
        /// this value.
        /// </summary>
        public enum TstDefSource { None, Rp };

        // protected internal because set by instances of TickSizeManager
        // Access to these protected internal items should be understood        
        // to need appropriate lock on _oTstSyncObj

        protected internal string PRO_sKey; // TickSizeTables are stored by this key        

        // definition
        protected internal TstDefSource PRO_eDefSource;

        // state
        protected internal RqState PRO_eRqState; // track rq state of these tables
        protected internal int PRO_iRqHndlCode; // if we get a MSG_HANDLING_COMPLETE, we need to find it in the listener ctx
        protected internal int PRO_iRpCode;

        protected internal List<TickSizeRow> PRO_alRpRows; // definition from rp

        public string Key
        {
            get
            {
                return PRO_sKey;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers need the same lock to read it. Before the
        /// source is Rp it returns null, even though the list already exists.
        /// </summary>
        public List<TickSizeRow> Rows
        {
            get
            {
                if (TstDefSource.Rp == PRO_eDefSource)
                {
                    return PRO_alRpRows;
                }
                else
                {
                    return null;
                }
            }
        }

        public TickSizeTable(string sKeyIn)
        {
            PRO_sKey = sKeyIn;

            // Starting at None keeps getRow returning null and isComplete returning false until a
            // manager marks the table as defined.
            PRO_eDefSource = TstDefSource.None;

            PRO_eRqState = RqState.Init;

            // The list is allocated here, so rows can be added before the definition source is
            // switched to Rp.
            PRO_alRpRows = new List<TickSizeRow>();
        }

        public void addRpRow(TickSizeRow oRow)
        {
            PRO_alRpRows.Add(oRow);
        }

        /// <summary>
        /// List.Insert throws ArgumentOutOfRangeException unless iIndex is between 0 and the
        /// current Count inclusive.
        /// </summary>
        public void insertRpRow(int iIndex, TickSizeRow oRow)
        {
            PRO_alRpRows.Insert(iIndex, oRow);
        }

        /// <summary>
        /// Returns the first row in oListIn whose six fields all compare exactly equal, or null if
        /// none does. Because NaN never equals NaN, a row with an empty first or last price cannot
        /// be found this way, not even by passing the row itself.
        /// </summary>
        public static TickSizeRow findRow(List<TickSizeRow> oListIn, TickSizeRow oRowIn)
        {
            foreach (TickSizeRow oRow in oListIn)
            {
                if (oRow.PRO_dFp == oRowIn.PRO_dFp
                    && oRow.PRO_dLp == oRowIn.PRO_dLp
                    && oRow.PRO_dMinTick == oRowIn.PRO_dMinTick
                    && oRow.PRO_eFpo == oRowIn.PRO_eFpo
                    && oRow.PRO_eLpo == oRowIn.PRO_eLpo
                    && oRow.PRO_iMinTickPrec == oRowIn.PRO_iMinTickPrec)
                {
                    return oRow;
                }
            }

            return null;
        }

        // STANDARD METHODS...
        //
        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat("     tick size type : {0}\n", PRO_sKey);
            // The default object hash is used here, so two tables dumped with the same key can
            // still be told apart by instance.
            sb.AppendFormat("         tst object : {0}\n", GetHashCode());
            sb.AppendFormat("  definition source : {0}\n", PRO_eDefSource);

            sb.AppendFormat("\n");
            sb.AppendFormat("         rq/rp info : \n");
            sb.AppendFormat("           rq state : {0}\n", PRO_eRqState);
            sb.AppendFormat("       rq hndl code : {0}\n", PRO_iRqHndlCode);
            sb.AppendFormat("            rp code : {0}\n", PRO_iRpCode);                
            
            foreach (TickSizeRow oRow in PRO_alRpRows)
            {
                oRow.Dump(sb);
            }
        }

        // REQUIRES LOCK on _oTstSyncObj
        protected internal TickSizeRow getRow(double dPriceIn)
        {
            // Returns the first row, in list order, whose lower and upper tests both accept the
            // price. When rows overlap, their order decides the result. Returns null if the source
            // is not Rp or no row matches, including an empty list.
            List<TickSizeRow> oRows = null;

            if (TstDefSource.Rp == PRO_eDefSource)
            {
                oRows = PRO_alRpRows;
            }
            else
            {
                return null;
            }

            foreach (TickSizeRow row in oRows)
            {
                bool bLower = false;
                bool bUpper = false;

                // get the price value ROUNDED TO the min tick value
                // round dPriceIn to precision of min tick on row
                String sPrice = Utils.formatDouble(dPriceIn, row.PRO_iMinTickPrec);                                        
                // Rounding is redone for each row because each row may have its own precision.
                // With precision 2, a price of 99.996 compares as 100.00, so it satisfies a
                // GreaterThanOrEqualTo 100 bound.
                double dPrice;
                if (!Utils.TryParseDouble(sPrice, out dPrice))
                {
                    // Code 23 marks a failure to reparse the price. Failures on the boundary
                    // values use 31 instead.
                    throw OMErrors.OMcreate(23, this, "getRow");
                }                

                // check the lower boundary
                if (CmpOperator.Undefined == row.PRO_eFpo)
                {
                    // row is unbounded
                    bLower = true;
                }
                else
                {
                    
                    // round the fp value to the same precision as min tick
                    // we want dPriceIn and dFp to have the same decimal
                    // representation when we use the relational operators.
                    String sFp = Utils.formatDouble(row.PRO_dFp, row.PRO_iMinTickPrec);
                    double dFp;
                    if (!Utils.TryParseDouble(sFp, out dFp))
                    {
                        throw OMErrors.OMcreate(31, this, "getRow");
                    }
                    
                    // The price is always the left operand. For example, GreaterThanOrEqualTo with
                    // a first price of 10.00 accepts 10.00 and above.
                    switch (row.PRO_eFpo)
                    {
                        case CmpOperator.EqualTo:

                            // price equals boundary price
                            if (dPrice == dFp)
                            {
                                bLower = true;
                            }                            
                            break;

                        case CmpOperator.LessThan:

                            // price lt boundary price
                            if (dPrice < dFp)
                            {
                                bLower = true;								
                            }                            
                            break;

                        case CmpOperator.GreaterThan:

                            // price gt boundary price
                            if (dPrice > dFp)
                            {
                                bLower = true;
                            }                            
                            break;

                        case CmpOperator.LessThanOrEqualTo:

                            // price le boundary price
                            if (dPrice <= dFp)
                            {
                                bLower = true;
                            }                            
                            break;

                        case CmpOperator.GreaterThanOrEqualTo:

                            // price ge boundary price
                            if (dPrice >= dFp)
                            {
                                bLower = true;
                            }							
                            break;

                        case CmpOperator.NotEqualTo:

                            // price ne boundary price
                            if (dPrice != dFp)
                            {
                                bLower = true;
                            }                            
                            break;

                        // For ordinary numbers this equals LessThanOrEqualTo. When either side is
                        // NaN, it is true where LessThanOrEqualTo would be false.
                        case CmpOperator.NotGreaterThan:

                            // price ngt boundary price
                            if (!(dPrice > dFp))
                            {
                                bLower = true;
                            }                            
                            break;

                        // Likewise true when either side is NaN, where GreaterThanOrEqualTo would
                        // be false.
                        case CmpOperator.NotLessThan:

                            // price nlt boundary price
                            if (!(dPrice < dFp))
                            {
                                bLower = true;
                            }                           
                            break;

                        // An operator outside this list aborts the whole lookup with an exception
                        // rather than skipping the row.
                        default:

                            throw OMErrors.OMcreate(31, this, "getRow");                          
                    }
                }

                // check the upper boundary
                if (CmpOperator.Undefined == row.PRO_eLpo)
                {
                    // row is unbounded
                    bUpper = true;
                }
                else
                {
                    // round the lp value to the same precision as min tick
                    // we want dPriceIn and dLp to have the same decimal
                    // representation when we use the relational operators.
                    String sLp = Utils.formatDouble(row.PRO_dLp, row.PRO_iMinTickPrec);
                    double dLp;
                    if (!Utils.TryParseDouble(sLp, out dLp))
                    {
                        throw OMErrors.OMcreate(31, this, "getRow");
                    }
                    
                    // This switch mirrors the lower-bound switch, applied to the last price.
                    // Changes to operator handling need to be made in both.
                    switch (row.PRO_eLpo)
                    {
                        case CmpOperator.EqualTo:

                            // price equals boundary price
                            if (dPrice == dLp)
                            {
                                bUpper = true;
                            }                            
                            break;

                        case CmpOperator.LessThan:

                            // price lt boundary price
                            if (dPrice < dLp)
                            {
                                bUpper = true;
                            }							
                            break;

                        case CmpOperator.GreaterThan:

                            // price gt boundary price
                            if (dPrice > dLp)
                            {
                                bUpper = true;
                            }                            
                            break;

                        case CmpOperator.LessThanOrEqualTo:

                            // price le boundary price
                            if (dPrice <= dLp)
                            {
                                bUpper = true;
                            }                            
                            break;

                        case CmpOperator.GreaterThanOrEqualTo:

                            // price ge boundary price
                            if (dPrice >= dLp)
                            {
                                bUpper = true;
                            }                            
                            break;

                        case CmpOperator.NotEqualTo:

                            // price ne boundary price
                            if (dPrice != dLp)
                            {
                                bUpper = true;
                            }                            
                            break;

                        case CmpOperator.NotGreaterThan:

                            // price ngt boundary price
                            if (!(dPrice > dLp))
                            {
                                bUpper = true;
                            }                            
                            break;

                        case CmpOperator.NotLessThan:

                            // price nlt boundary price
                            if (!(dPrice < dLp))
                            {
                                bUpper = true;
                            }
                            break;

                        default:

                            throw OMErrors.OMcreate(31, this, "getRow");                            
                    }
                }

                // check if we are done
                if (bLower && bUpper)
                {
                    // The first row to pass both tests wins. Later rows are not examined.
                    return row;
                }
            }

            return null;
        }

        // REQUIRES LOCK on _oTstSyncObj
        protected internal bool isComplete()
        {
            // Complete means a definition source has been set, not that rows exist. A table with
            // source Rp and zero rows still counts as complete.
            if (TstDefSource.None == PRO_eDefSource)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

    }
}
