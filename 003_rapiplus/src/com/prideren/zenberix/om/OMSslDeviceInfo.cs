using System.Threading;

namespace com.prideren.zenberix.om {
internal class OMSslDeviceInfo : OMIODeviceInfo {
    protected string PRO_sCertFile;
    protected string PRO_sCertName;
/**
 * Create the SSL specific device info.
 */
    protected internal OMSslDeviceInfo(string sDeviceName,string sPhysicalName,string sProxyAddr,string sRelatedDevice,bool bBroadcast,OMStreamCallback oCallback,OMOpenCloseCallback oFinishOpen,OMOpenCloseCallback oStartClose,OMOpenCloseCallback oEndNotifier,string sSalvager,object oContext,int iType,long lRecoverFrequency,string sRecoverDevice,ZENBERIXVerse oController,System.Threading.ThreadPriority iPriority,int iProtocol,int iEncoding,string sCertFile,string sCertName,string sEnvKey) : base(sDeviceName,sPhysicalName,sProxyAddr,sRelatedDevice,bBroadcast,oCallback,oFinishOpen,oStartClose,oEndNotifier,sSalvager,sEnvKey,oContext,iType,lRecoverFrequency,sRecoverDevice,oController,iPriority,iProtocol,iEncoding){
        OMsetCertFile(sCertFile);
        OMsetCertName(sCertName);
}
/**
 * Set the certificate file used to validate this hosts identity.
 */
    public void OMsetCertFile(string sCertFile){
        PRO_sCertFile=sCertFile;
    }
/**
 * Retrieve the certificate file specification.
 */
    public string OMgetCertFile() {
        return PRO_sCertFile;
    }
/**
 * Set the subject name expected in the peer's
 * certificate.
 */
    public void OMsetCertName(string sCertName) {
        PRO_sCertName=sCertName;
    }
/**
 * Retrieve the subject name expected in the peer's
 * certificate.
 */
    public string OMgetCertName() {
        return PRO_sCertName;
    }
} // class OMSslDeviceInfo
} // namespace com.prideren.zenberix.om
