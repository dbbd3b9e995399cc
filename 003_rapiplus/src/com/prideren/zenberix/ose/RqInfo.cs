/*

ZenberixStreamEngine

Request Info

*/

namespace com.prideren.zenberix.ose {

   using System ;
   using System.Text ;
   using com.prideren.zenberix.om ;

   /// <summary>
   /// Holds one request's name and field keys, plus optional selector and interest field lists.
   /// Every field number passed in is checked with the same three rules: it must be between 0 and
   /// MAX_FIELDS, outside MNM_RSVD_MIN..MNM_RSVD_MAX, and not listed in PRO_aiRsvd.
   /// </summary>
   internal class RqInfo : OMPrimal {

      /// <summary>
      /// The checks treat this bound as inclusive, so 65536 is accepted and 65537 is rejected.
      /// </summary>
      public const int MAX_FIELDS = 65536;

      /// <summary>
      /// Set only by the constructor, so it is never null on a built instance.
      /// </summary>
      protected internal int[]      PRO_aiKeys ;      // Request Field Keys
      protected internal string     PRO_sRqName ;     // Request Name

      /// <summary>
      /// PRO_asSelData[i] holds the value for PRO_aiSelFlds[i], and a null entry means the field
      /// has no value. Both arrays are null until setSelectors runs and again after clearSelectors.
      /// </summary>
      protected internal int[]      PRO_aiSelFlds ;   // Request Selector Fields
      protected internal string[]   PRO_asSelData ;

      /// <summary>
      /// Parallel to PRO_asIntData in the same way as the selector pair, and null when no interest
      /// fields are set.
      /// </summary>
      protected internal int[]      PRO_aiIntFlds ;   // Request Interest Fields
      protected internal string[]   PRO_asIntData ;

      /// <summary>
      /// Both ends of this range are rejected, so 32000 and 32767 fail while 31999 passes.
      /// </summary>
      internal static int MNM_RSVD_MIN ;
      internal static int MNM_RSVD_MAX ;
      /// <summary>
      /// Single field numbers that are rejected wherever fields are validated, including
      /// WatchFinder.addSubscription. The last entry is 0, so field 0 passes the range check but
      /// still fails here.
      /// </summary>
      internal static int[] PRO_aiRsvd ;

      /// <summary>
      /// Fills the static limits before any instance is created or any member reads them.
      /// </summary>
      static RqInfo () {

         MNM_RSVD_MIN   = 32000; 
         MNM_RSVD_MAX   = 32767;

         PRO_aiRsvd     = new int[8];
         PRO_aiRsvd[0]  = 20005 ;
         PRO_aiRsvd[1]  = 20011 ;
         PRO_aiRsvd[2]  = 10102 ;
         PRO_aiRsvd[3]  = 20023 ;
         PRO_aiRsvd[4]  = 20024 ;
         PRO_aiRsvd[5]  = 20019 ;
         PRO_aiRsvd[6]  = 20027 ;
         PRO_aiRsvd[7]  = 0 ; 

      }

      /// <summary>
      /// Every key and the name are checked before anything is stored, so a bad argument yields no
      /// object. Null arguments raise OME_U_NULL_ARG and every other failure raises
      /// OME_USER_INVALID_PARAMETER. An empty key array is accepted.
      /// </summary>
      protected internal RqInfo (int[] aiKeys, string sRqName) {

         int i, j ;

         if (aiKeys == null || sRqName == null) {
            throw OMErrors.OMcreate ( OME.OME_U_NULL_ARG, this, "RqInfo" ) ;
         }

         for (i = 0; i < aiKeys.Length; i++) {

            if ((aiKeys[i] < 0) || (aiKeys[i] > MAX_FIELDS)) {
               throw OMErrors.OMcreate ( OME.OME_USER_INVALID_PARAMETER, this, "RqInfo" ) ;
            }

            if ((aiKeys[i] >= MNM_RSVD_MIN) && (aiKeys[i] <= MNM_RSVD_MAX)) {
               throw OMErrors.OMcreate ( OME.OME_USER_INVALID_PARAMETER, this, "RqInfo" ) ;
            }

            for (j = 0; j < PRO_aiRsvd.Length; j++) {

               if (aiKeys[i] == PRO_aiRsvd[j]) {
                  throw OMErrors.OMcreate ( OME.OME_USER_INVALID_PARAMETER, this, "RqInfo" ) ;
               }

            }

         }

         if (sRqName.Length  == 0) {
            throw OMErrors.OMcreate ( OME.OME_USER_INVALID_PARAMETER, this, "RqInfo" ) ;
         }

         // Copies the keys into a new array, so later changes to the caller's array do not reach
         // this request.
         PRO_aiKeys = new int[aiKeys.Length] ;
         for (i = 0; i < aiKeys.Length; i++) {
            PRO_aiKeys[i] = aiKeys[i] ;
         }

         PRO_sRqName = new string ( sRqName.ToCharArray () ) ;

      }

      public virtual string getRqName () {
         return PRO_sRqName;
      }

      /// <summary>
      /// Returns the stored array itself, not a copy.
      /// </summary>
      public virtual int[] getKeys () {

         return PRO_aiKeys;

      }

      /// <summary>
      /// Validates every field before storing, so a rejected call leaves the previous selectors in
      /// place. On success both arrays are replaced whole rather than merged. The two arrays must
      /// have equal length, and data entries may be null.
      /// </summary>
      public virtual void setSelectors ( int[] aiSelFlds, string[] asSelData ) {

         int i, j ;

         if (aiSelFlds == null || asSelData == null) {
            throw OMErrors.OMcreate ( OME.OME_U_NULL_ARG, this, "setSelectors" ) ;
         }

         if (aiSelFlds.Length != asSelData.Length ) {
            throw OMErrors.OMcreate ( OME.OME_USER_INVALID_PARAMETER, this, "setSelectors" ) ;
         }

         for (i = 0; i < aiSelFlds.Length; i++) {

            if ((aiSelFlds[i] < 0) || (aiSelFlds[i] > MAX_FIELDS)) {
               throw OMErrors.OMcreate ( OME.OME_USER_INVALID_PARAMETER, this, "setSelectors" ) ;
            }

            if ((aiSelFlds[i] >= MNM_RSVD_MIN) && (aiSelFlds[i] <= MNM_RSVD_MAX)) {
               throw OMErrors.OMcreate ( OME.OME_USER_INVALID_PARAMETER, this, "setSelectors" ) ;
            }

            for (j = 0; j < PRO_aiRsvd.Length; j++) {

               if (aiSelFlds[i] == PRO_aiRsvd[j]) {
                  throw OMErrors.OMcreate ( OME.OME_USER_INVALID_PARAMETER, this, "setSelectors" ) ;
               }

            }

         }

         PRO_aiSelFlds  = new int[aiSelFlds.Length] ;
         PRO_asSelData  = new string[asSelData.Length] ;
         for (i = 0; i < aiSelFlds.Length; i++) {
            PRO_aiSelFlds[i]  = aiSelFlds[i] ;
            PRO_asSelData[i]  = asSelData[i] ;
         }
      }

      /// <summary>
      /// Returns null when no selectors are set. After setSelectors with empty arrays it returns an
      /// empty array instead. Each field and value pair becomes one OMField.
      /// </summary>
      public virtual OMField[] getSelectors () {

         if (PRO_aiSelFlds == null) return null ;

         int         fLen ;
         OMField[]   fields ;

         fLen = PRO_aiSelFlds.Length;

         fields = new OMField[fLen];
         for (int i = 0; i < fLen; i++) {

            int      field;
            string   value;

            field = PRO_aiSelFlds[i];
            value = PRO_asSelData[i];

            // A null value produces an OMField that carries only the field number.
            if (value == null) fields[i] = new OMField(field);
            else fields[i] = new OMField(field, value);

         }

         return fields;

      }

      /// <summary>
      /// Restores the unset state, so getSelectors returns null again.
      /// </summary>
      public void clearSelectors () {

         PRO_aiSelFlds  = null ;
         PRO_asSelData  = null ;

      }

      /// <summary>
      /// Uses the same validation and the same all-or-nothing replacement as setSelectors, but for
      /// the interest lists.
      /// </summary>
      public virtual void setInterestFields ( int[] aiIntFlds, string[] asIntData ) {

         int i, j ;

         if (aiIntFlds == null || asIntData == null) {
            throw OMErrors.OMcreate ( OME.OME_U_NULL_ARG, this, "setInterestFields" ) ;
         }

         if (aiIntFlds.Length != asIntData.Length ) {
            throw OMErrors.OMcreate ( OME.OME_USER_INVALID_PARAMETER, this, "setInterestFields" ) ;
         }

         for (i = 0; i < aiIntFlds.Length; i++) {

            if ((aiIntFlds[i] < 0) || (aiIntFlds[i] > MAX_FIELDS)) {
               throw OMErrors.OMcreate ( OME.OME_USER_INVALID_PARAMETER, this, "setInterestFields" ) ;
            }

            if ((aiIntFlds[i] >= MNM_RSVD_MIN) && (aiIntFlds[i] <= MNM_RSVD_MAX)) {
               throw OMErrors.OMcreate ( OME.OME_USER_INVALID_PARAMETER, this, "setInterestFields" ) ;
            }

            for (j = 0; j < PRO_aiRsvd.Length; j++) {

               if (aiIntFlds[i] == PRO_aiRsvd[j]) {
                  throw OMErrors.OMcreate ( OME.OME_USER_INVALID_PARAMETER, this, "setInterestFields" ) ;
               }

            }

         }


         PRO_aiIntFlds  = new int[aiIntFlds.Length] ;
         PRO_asIntData  = new string[asIntData.Length] ;
         for (i = 0; i < aiIntFlds.Length; i++) {
            PRO_aiIntFlds[i]  = aiIntFlds[i] ;
            PRO_asIntData[i]  = asIntData[i] ;
         }

      }

      /// <summary>
      /// Returns null when no interest fields are set; otherwise it builds one OMField per pair,
      /// the same way getSelectors does.
      /// </summary>
      public virtual OMField[] getInterestFields () {

         if (PRO_aiIntFlds == null) return null ;

         int         fLen ;
         OMField[]   fields ;

         fLen = PRO_aiIntFlds.Length;

         fields = new OMField[fLen];
         for (int i = 0; i < fLen; i++) {

            int      field;
            string   value;

            field = PRO_aiIntFlds[i];
            value = PRO_asIntData[i];

            if (value == null) fields[i] = new OMField(field);
            else fields[i] = new OMField(field, value);

         }

         return fields;

      }

      public void clearInterestFields () {

         PRO_aiIntFlds  = null ;
         PRO_asIntData  = null ;

      }

      /// <summary>
      /// Builds the same text as OMdump(StringBuilder) and writes it to standard output.
      /// </summary>
      public virtual void OMdump () {

         StringBuilder   oBuffer = new StringBuilder () ;

         OMdump (oBuffer) ;
         Console.Out.WriteLine (oBuffer.ToString()) ;

      }

      /// <summary>
      /// Each selector or interest entry is written as "field 0" when it has no value and as "field
      /// 1 value" when it does. For example, field 22 with value "A" gives "22 1 A ". A list that
      /// was never set leaves its line empty after the label.
      /// </summary>
      public virtual void OMdump (StringBuilder  oBuffer) {

         oBuffer.Append ( "      Request Name : " + getRqName () + "\n" ) ;

         oBuffer.Append ( "              Keys : " ) ;
         for (int i = 0, len = PRO_aiKeys.Length; i < len; i++) {
            oBuffer.Append ( PRO_aiKeys[i].ToString() + " " ) ;
         }
         oBuffer.Append ( "\n" ) ;

         oBuffer.Append ( "         Selectors : " ) ;
         if (PRO_aiSelFlds != null) {
            for (int i = 0, len = PRO_aiSelFlds.Length; i < len; i++) {
               if (PRO_asSelData[i] == null) {
                  oBuffer.Append ( PRO_aiSelFlds[i].ToString() + " 0 " ) ;
               } else {
                  oBuffer.Append ( PRO_aiSelFlds[i].ToString() + " 1 " + PRO_asSelData[i] + " " ) ;
               }
            }
         }
         oBuffer.Append ( "\n" ) ;

         oBuffer.Append ( "Fields of Interest : " ) ;
         if (PRO_aiIntFlds != null) {
            for (int i = 0, len = PRO_aiIntFlds.Length; i < len; i++) {
               if (PRO_asIntData[i] == null) {
                  oBuffer.Append ( PRO_aiIntFlds[i].ToString() + " 0 " ) ;
               } else {
                  oBuffer.Append ( PRO_aiIntFlds[i].ToString() + " 1 " + PRO_asIntData[i] + " " ) ;
               }
            }
         }
         oBuffer.Append ( "\n\n" ) ;


      }

   }

}
