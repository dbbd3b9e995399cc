namespace com.prideren.zenberix.omnechannel
{

	using OMPage = com.prideren.zenberix.om.OMPage;

	/// <summary>
	/// Base page class for the ZenberixChannel.NET category.
	/// </summary>
	internal abstract class ZenberixChannelPage : OMPage
	{

		/*
		* Constructor.
		*/
		public ZenberixChannelPage()
		{
			// our category is ZenberixChannel.NET
			PRO_sCategory = "ZenberixChannel.NET";
		}

	} // end of class ZenberixChannelPage
}
