/*
 * Handles a connector's connection by registering its server with PRO_oVerse, as a broadcast
 * server if the connector's broadcast flag is set and as an ordinary server otherwise. It then
 * opens the server and enables input and output, logging rather than rethrowing any open failure.
 */
using System;
using com.prideren.zenberix.om;
namespace com.prideren.zenberix.callbacks
{
	
	/// <summary> Called when a connector connects. Opens its servers and assigns and enables
	/// their streams.
	/// </summary>
	internal class connector_callback:OMStdCnnctrCB
	{
		public connector_callback()
		{
		}
		
		public override void  OMcall(System.String sDeviceName, OMServerStream oServer, System.Object oContext)
		{
			// The arguments 8, 3 and false are passed as given; a null result throws a bad-state
			// error, and a state other than 5 throws an invalid-arguments error.
			OMDeviceInfo oDevice = PRO_oVerse.OMgetDeviceInState(sDeviceName, 8, 3, false);
			if (oDevice == null)
			{
                throw OMErrors.OMcreate(OMErrors.ERROR_BAD_STATE, this, "OMcall");
			}
			else if (oDevice.OMgetState() != 5)
			{
                throw OMErrors.OMcreate(OMErrors.ERROR_INVALID_ARGUMENTS, this, "OMcall");
			}
			
			// The cast expects an OMConnectorInfo; any other device type throws
			// InvalidCastException.
			if (((OMConnectorInfo) oDevice).OMgetBroadcastFlag() == true)
			{
				PRO_oVerse.OMaddBroadcastServer(oServer.OMgetName(), sDeviceName, PRO_sStreamEnc, "callbacks_encyclopaedia", PRO_sStreamCB, oContext, OMTags.ADMIN_PRIORITY);
			}
			else
			{
				PRO_oVerse.OMaddServer(oServer.OMgetName(), sDeviceName, PRO_sStreamEnc, "callbacks_encyclopaedia", PRO_sStreamCB, oContext, OMTags.ADMIN_PRIORITY);
			}
			
			// opens the server and connects the first stream
			try
			{
				PRO_oVerse.OMopenServer(oServer.OMgetName(), oServer);
				PRO_oVerse.OMenableInput(oServer.OMgetName());
				PRO_oVerse.OMenableOutput(oServer.OMgetName());
			}
			catch (OMException oE)
			{
				// Builds one log line from the device name, the server name and the exception
				// text.
				System.String[] asErrStr = new System.String[5];
				asErrStr[0] = sDeviceName;
				asErrStr[1] = " failed to open server ";
				asErrStr[2] = oServer.OMgetName();
				asErrStr[3] = ".\n";
				System.String tempAux = oE == null?null:oE.ToString();
				asErrStr[4] = tempAux;
				OMMisc.OMlog(System.String.Concat(asErrStr));
			}
		}
	}
}
