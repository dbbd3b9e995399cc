using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The toggle_cacheable view
	///</summary>
	internal class toggle_cacheable : OMPage
	{
        ///Ennesimo tentativo di: toggle_cacheable <encName>.<remarks>
        ///<remarks>Attende il nome di un'enciclopedia e la abilita o meno ad
        ///una propria caching area.</remarks>

        public toggle_cacheable() : base()
		{
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			string encName;

			encName = getParam(oReadNM, OMTags.MNM_ENC_NAME);

			OMEnc oEnc = oVerse.OMgetEnc(encName);

            // Flips the cacheable flag. Two identical requests leave the encyclopedia as it was.
            // No reply text is written.
            if (oEnc.OMgetCacheable()) 
            {
               oEnc.OMclearCacheable();
            }
            else
            {
                oEnc.OMsetCacheable();
            }
			
		}
	}
}
