using System;

namespace com.prideren.zenberix.om
{
	/// <summary> OMConnectorInfo: the verse's state of a listening connector.</summary>
	internal class OMConnectorInfo : OMDeviceInfo
	{
		protected internal bool PRO_bBroadcast;
		protected internal bool PRO_bEnableStateRcvry;
		protected internal int PRO_iProtocol;
		protected internal string PRO_sCertFile;
		protected internal int PRO_iEncoding;
		protected internal OMConnectorDevice PRO_oDevice;

		protected internal OMConnectorInfo(string sDeviceName, string sPhysicalName, string sRelatedDevice, bool bBroadcast, OMConnectorCallback oCallback, OMOpenCloseCallback oFinishOpen, OMOpenCloseCallback oStartClose, object oContext, ZENBERIXVerse oController, int iProtocol, string sCertFile, int iEncoding)
			: base(sDeviceName, sPhysicalName, sRelatedDevice, null, OMCONNECTOR, oCallback, oFinishOpen, oStartClose, oContext, oController)
		{
			PRO_bBroadcast = bBroadcast;
			PRO_iProtocol = iProtocol;
			PRO_sCertFile = sCertFile;
			PRO_iEncoding = iEncoding;
		}

		public virtual int OMgetProtocol() { return PRO_iProtocol; }
		public virtual string OMgetCertFile() { return PRO_sCertFile; }
		public virtual int OMgetEncoding() { return PRO_iEncoding; }

		public virtual bool OMgetBroadcastFlag() { return PRO_bBroadcast; }
		public virtual void OMsetBroadcastFlag() { PRO_bBroadcast = true; }
		public virtual void OMclearBroadcastFlag() { PRO_bBroadcast = false; }

		/* whether the servers it opens get their input enabling recovered */
		public virtual bool OMgetEnableStateRcvry() { return PRO_bEnableStateRcvry; }
		public virtual void OMsetEnableStateRcvry(bool bRcvry) { PRO_bEnableStateRcvry = bRcvry; }

		public virtual void OMsetDevice(OMConnectorDevice oDevice) { PRO_oDevice = oDevice; }
		public override OMDevice OMgetDevice() { return PRO_oDevice; }

		public override void OMclear()
		{
			OMsetDevice(null);
			base.OMclear();
		}
	}
}
