/*
 * Two request pages that create a device on the verse. add_device reads a device name, a type and
 * an open-routine name, and checks that pair against a fixed set of allowed combinations, each
 * with its own required fields. A frequency or timeout, when present, is parsed as a decimal and
 * scaled by 1000 into lInterval. It then calls the matching OMadd* method with fixed callback
 * names, looks the new device up again, and sets its group and category on it. add_device_int
 * takes encyclopaedia names and service sub-names straight from the request, chooses the add call
 * by type (and, for IO devices, by a short open-routine name), and parses intervals as whole
 * numbers without scaling.
 */
using System;

namespace com.prideren.zenberix.pages
{
	using NM			= com.prideren.zenberix.om.OMRoutineNames;
    using OM = com.prideren.zenberix.om.OMMisc;

    class add_device : com.prideren.zenberix.om.OMPage
	{
		/// <summary>
		/// Usage text registered through OMsetHelp; fields in brackets are optional.
		/// </summary>
		const String help_str = 
			"MNM_DEVICE_NAME 1 data "
				+ "MNM_DEVICE_TYPE 1 data "
				+ "MNM_DEVICE_OPEN_ROUTINE_NAME 1 data "
				+ "[MNM_GROUP_NAME 1 data] "
				+ "[MNM_DEVICE_CATEGORY 1 data] "
				+ "[MNM_DEVICE_RELATED_NAME 1 data] "
				+ "[MNM_PHYSICAL_DEVICE_NAME 1 data] "
				+ "[MNM_DEVICE_SERVICE_ROUTINE_NAME 1 data] "
				+ "[MNM_FINISH_OPEN_ROUTINE_NAME 1 data] "
				+ "[MNM_START_CLOSE_ROUTINE_NAME 1 data] "
				+ "[MNM_TM_EXEC_FREQUENCY 1 data] "
				+ "[MNM_DEVICE_RECOVER_FREQUENCY 1 data] "
				+ "\n";

		public add_device()
		{
			OMsetHelp(help_str);
		}

		/// <summary>
		/// Every validation throw happens before any OMadd* call, so a rejected combination adds no
		/// device; only the final device lookup can fail after a device has been added.
		/// </summary>
		public override void OMrunPage(com.prideren.zenberix.om.ZENBERIXVerse oVerse,
				String sCurDevice, 
				com.prideren.zenberix.om.OMNM   oReadNM,
				com.prideren.zenberix.om.OMMessage oWriteMsg,
				String sLang)
		{
			String sDevName;
			String sGroupName;
			String sCategory;
			String sRelatedDevice;
			String sLinkedDevice;
			String sDevType;
			String sLocation;
			String sDevService;
			String sFinish;
			String sStart;
			String sEnc;
			String sEncSub;
			String sFreq;
			// Fixed names passed to the add calls: sCbEnc goes to every device kind, while
			// sConnectorCb goes only to the two connector kinds.
			String sConnectorCb = "connector_callback";
			String sCbEnc = "callbacks_encyclopaedia";
			// Accepted open-routine names. sLocation must equal one of them, and the one it
			// matches chooses both the validation branch and the OMadd* call.
			String sClientOpens = "open_client";
			String sSslClientOpens = "open_ssl_client";
			String sBroadcastClientOpens = "open_broadcast_client";
			String sConnectorOpens = "open_connector";
			String sBroadcastConnectorOpens = "open_broadcast_connector";
			String sInputFileOpens = "open_input_file";
			String sOutputFileOpens = "open_output_file";
			String sBroadcastOutputFileOpens = "open_broadcast_output_file";
			String sTimerOpens = "open_timer";
			String sQueueOpens = "open_queue";
			String sExternalOpens = "open_external";
			// Default interval, kept unless the timer branch or a client timeout overwrites it;
			// queue, file, connector and external devices always get 4000.
			long lInterval = 4000;


			sDevName   = getParam(oReadNM, NM.OM_DEVICE_NAME);
			sDevType   = getParam(oReadNM, NM.OM_DEVICE_TYPE);
			sGroupName = getOptParam(oReadNM, NM.OM_GROUP_NAME);
			sCategory  = getOptParam(oReadNM, NM.OM_DEVICE_CATEGORY);
			// Read by its raw numeric field id; the value is passed to every add call as the
			// linked-device argument.
			sLinkedDevice = getOptParam(oReadNM, 10003);

			sRelatedDevice = getOptParam(oReadNM,
					NM.OM_DEVICE_RELATED_NAME);

			// An empty related name falls back to the device's own name, so every add call that
			// takes a related device gets a non-empty one.
			if (sRelatedDevice.Length == 0)
			{
				sRelatedDevice = sDevName;
			}

			sLocation = getParam(oReadNM, NM.OM_DEVICE_OPEN_ROUTINE_NAME);

			sDevService = getOptParam(oReadNM, 10006);

			sFinish = getOptParam(oReadNM, 10503);

			sStart = getOptParam(oReadNM, 10504);

			// sEncSub reads the same generic-parameter field with index 1. Both values are passed
			// only to OMaddExt, and only sEnc is required, and only for external devices.
			sEnc = getOptParam(oReadNM,
				NM.OM_GENERIC_PARAMETER);

			sEncSub = getOptParam(oReadNM,
				NM.OM_GENERIC_PARAMETER, 1);

			// A timer is accepted only with the open_timer routine and a non-empty service name;
			// any other routine for this type raises the missing-pages error.
			if (sDevType.CompareTo(com.prideren.zenberix.om.OMConstants.DEV_TYPE_TIMER)== 0)
			{	
				if (sLocation.CompareTo(sTimerOpens)== 0)
				{
					if (sDevService == "")
					{
						throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_MISSING_DEVICE_PAGES_ERR, this, "add_device");
					}
				}
				else
				{
					throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_MISSING_DEVICE_PAGES_ERR, this, "add_device");
				}

				// The frequency is mandatory for timers and is scaled by 1000 before truncation.
				// For example "2.5" gives 2500, while "0.0004" gives 0.4, which truncates to 0 and
				// is rejected below.
				sFreq = getParam(oReadNM, NM.OM_TM_EXEC_FREQUENCY);
			
				try
				{
					lInterval = (long)(1000.0 * Double.Parse(sFreq));
                }
				catch (System.FormatException)
				{
					throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_BAD_PARM_ERR, this, "add_device");
				}

				if (lInterval <= 0)
				{
					throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_BAD_PARM_ERR, this, "add_device");
				}

			}
			else if (sDevType.CompareTo(com.prideren.zenberix.om.OMConstants.DEV_TYPE_IO)==0)
			{
				// Both plain and broadcast clients, including the SSL variant, need a service
				// name. An optional sleep timeout replaces the 4000 default, with the same scaling
				// and the same rejection of results of zero or less.
				if (sLocation.CompareTo(sClientOpens)==0 ||
						sLocation.CompareTo(sSslClientOpens)==0 ||
						sLocation.CompareTo(sBroadcastClientOpens)==0)
				{
					if (sDevService == "")
					{
						throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_MISSING_DEVICE_PAGES_ERR, this, "add_device");
					}

					// sFreq is reused here for the timeout; an empty value leaves lInterval at
					// 4000.
					sFreq = getOptParam(oReadNM, NM.OM_CLIENT_SLEEP_TIMEOUT);

					if (sFreq.Length > 0)
					{
						try
						{
							lInterval = (long)(1000.0 * Double.Parse(sFreq));
						}
						catch (System.FormatException)
						{
							throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_BAD_PARM_ERR, this, "add_device");
						}

						if (lInterval <= 0)
						{
							throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_BAD_PARM_ERR, this, "add_device");
						}
					}
				}
				else if (sLocation.CompareTo(sInputFileOpens)==0)
				{
					if (sDevService == "")
					{
						throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_MISSING_DEVICE_PAGES_ERR, this, "add_device");
					}
				}
				else if (sLocation.CompareTo(sConnectorOpens)==0 ||
						sLocation.CompareTo(sBroadcastConnectorOpens)==0)
				{
					if (sDevService == "")
					{
						throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_MISSING_DEVICE_PAGES_ERR, this, "add_device");
					}
				}
				else if (!(sLocation.CompareTo(sOutputFileOpens)==0 ||
						sLocation.CompareTo(sBroadcastOutputFileOpens)==0))
				{
					throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_MISSING_DEVICE_PAGES_ERR, this, "add_device");
				}
			}
			else if (sDevType.CompareTo(com.prideren.zenberix.om.OMConstants.DEV_TYPE_QUEUE)== 0)
			{
				// A queue is accepted only with open_queue and a non-empty service name.
				if (sLocation.CompareTo(sQueueOpens)== 0)
				{
					if (sDevService == "")
					{
						throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_MISSING_DEVICE_PAGES_ERR, this, "add_device");
					}
				}
				else
				{
					throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_MISSING_DEVICE_PAGES_ERR, this, "add_device");
				}
			}
			else if (sDevType.CompareTo(com.prideren.zenberix.om.OMConstants.DEV_TYPE_EXTERNAL)== 0)
			{
				// An external device is checked for the generic-parameter value sEnc instead of a
				// service name.
				if (sLocation.CompareTo(sExternalOpens)== 0)
				{
					if (sEnc == "")
					{
						throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_MISSING_DEVICE_PAGES_ERR, this, "add_device");
					}
				}
				else
				{
					throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_MISSING_DEVICE_PAGES_ERR, this, "add_device");
				}
			}
			else
			{
					// An unknown device type raises the bad-parameter error, while an unknown
					// routine for a known type raises the missing-pages error.
					throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_BAD_PARM_ERR, this, "add_device");
			}
			
			// The add call is chosen by sLocation alone; the validation above has already tied
			// each accepted sLocation to a compatible type.
			if (sLocation.CompareTo(sTimerOpens)== 0)
			{
				oVerse.OMaddTimer(sDevName, sLinkedDevice, lInterval,
						sCbEnc, sDevService, sFinish,
						sStart, null);
			}
			else if (sLocation.CompareTo(sConnectorOpens)==0)
			{
				// Compared with add_device_int, the fixed connector_callback name takes the
				// service slot here, and the request's service name moves into the following slot,
				// where add_device_int passes its service sub-name.
				oVerse.OMaddConnector(sDevName, sRelatedDevice, sLinkedDevice,
						sCbEnc, (String)null, sConnectorCb,
						sDevService, sFinish, sStart,
						1, null);
			}
			else if (sLocation.CompareTo(sBroadcastConnectorOpens)==0)
			{
				oVerse.OMaddBroadcastConnector(sDevName, sRelatedDevice, sLinkedDevice,
						sCbEnc, null, sConnectorCb,
						sDevService, sFinish, sStart,
						null);						
			}
			else if (sLocation.CompareTo(sClientOpens)==0)
			{
				// The client gets no encyclopaedia sub-name and the fixed callbacks encyclopaedia,
				// along with the verse's salvager and the interval computed above.
				oVerse.OMaddClient(sDevName, sRelatedDevice, sLinkedDevice,
						(String)null, sCbEnc,
						sDevService, sFinish, sStart,
						oVerse.OMgetSalvager(),
						lInterval, null, 1);
			}
			else if (sLocation.CompareTo(sSslClientOpens)==0)
			{
				// The certificate file and certificate name come from environment variables read
				// through OMgetEnv, not from the request.
				oVerse.OMaddSslClient(sDevName, sRelatedDevice, null, sLinkedDevice,
						OM.OMgetEnv("MML_SSL_CLNT_CERT_FILE"), 
						OM.OMgetEnv("MML_SSL_CERT_NAME"), null,
						sCbEnc,
						sDevService, sFinish, sStart, null,
						oVerse.OMgetSalvager(), "system", lInterval, null, 1);
			}
			else if (sLocation.CompareTo(sBroadcastClientOpens)==0)
			{
				oVerse.OMaddBroadcastClient(sDevName, sRelatedDevice, sLinkedDevice,
						(String)null, sCbEnc,
						sDevService, sFinish, sStart,
						oVerse.OMgetSalvager(),
						lInterval, null, 1);
			}
			else if (sLocation.CompareTo(sInputFileOpens)==0)
			{
				oVerse.OMaddInputFile(sDevName, sRelatedDevice, sLinkedDevice,
						(String)null, sCbEnc,
						sDevService, sFinish,
						sStart, (String)null, null);
			}
			else if (sLocation.CompareTo(sOutputFileOpens)==0)
			{
				// Output files take no service name, which matches the validation that never
				// requires one for them.
				oVerse.OMaddOutputFile(sDevName, sRelatedDevice, sLinkedDevice,
						sCbEnc,
						sFinish, sStart);
			}
			else if (sLocation.CompareTo(sBroadcastOutputFileOpens)==0)
			{
				oVerse.OMaddBroadcastOutputFile(sDevName, sRelatedDevice, sLinkedDevice,
						sCbEnc,
						sFinish, sStart);
			}
			else if (sLocation.CompareTo(sQueueOpens)== 0)
			{
				oVerse.OMaddQueue(sDevName, sLinkedDevice,
						sCbEnc,
						sDevService, sFinish,
						sStart, null);
			}
			else if (sLocation.CompareTo(sExternalOpens)== 0)
			{
				// Only the external kind receives the two generic-parameter values read earlier.
				oVerse.OMaddExt(sDevName, sLinkedDevice,
						sCbEnc,
						sFinish, 
						sStart, sEnc, sEncSub, null);
			}
			else
			{
				throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_BAD_PARM_ERR, this, "add_device");
			}
				
			// The newly added device is fetched again by name; a null result raises the
			// missing-pages error.
			com.prideren.zenberix.om.OMDeviceInfo oDev = 
				oVerse.OMgetDeviceInState(sDevName, 8,
						6, false);
			if (oDev == null)
			{
				throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_MISSING_DEVICE_PAGES_ERR, this, "add_device");
			}

			// Group and category may be empty strings; they are set on the device afterwards
			// rather than passed to any add call.
			oDev.OMsetGroupName(sGroupName);
			oDev.OMsetCategory(sCategory);
		}
	}

	/// <summary>
	/// Variant page that registers no help text. It supports timer, connector, broadcast-connector
	/// and IO devices, and it rejects queue and external types as bad parameters.
	/// </summary>
	class add_device_int : com.prideren.zenberix.om.OMPage
	{

		public add_device_int()
		{
		}

		public override void OMrunPage(com.prideren.zenberix.om.ZENBERIXVerse oVerse,
				String sCurDevice, 
				com.prideren.zenberix.om.OMNM   oReadNM,
				com.prideren.zenberix.om.OMMessage oWriteMsg,
				String sLang)
		{
			String sDevName = "";
			String sRelatedDevice = "";
			String sLinkedDevice = "";
			String sDevType = "";
			String sDevOpen = "";
			String sDevService = "";
			String sDevServiceSub = "";
			String sFinish = "";
			String sStart = "";
			String sEncSub = "";
			String sEnc = "";
			// Kept at 4000 unless a timer frequency or a client timeout is read below.
			long lInterval = 4000;

			sDevName = getParam(oReadNM, NM.OM_DEVICE_NAME);
			sDevType = getParam(oReadNM, NM.OM_DEVICE_TYPE);
			sLinkedDevice = getOptParam(oReadNM, 10003);
			sRelatedDevice = getOptParam(oReadNM, NM.OM_DEVICE_RELATED_NAME);

			if (sRelatedDevice.Length == 0)
			{
				sRelatedDevice = sDevName;
			}

			sDevService = getOptParam(oReadNM, 10006);
			// Service and encyclopaedia sub-names come from the same field ids as their main
			// names, read with index 1.
			sDevServiceSub = getOptParam(oReadNM, 10006, 1);
			sFinish = getOptParam(oReadNM, 10503);
			sStart = getOptParam(oReadNM, 10504);
			sEnc = getOptParam(oReadNM, NM.OM_ENC_NAME);
			sEncSub = getOptParam(oReadNM, NM.OM_ENC_NAME,
					1);

			// A timer needs an encyclopaedia name. Its frequency goes through Int64.Parse with no
			// scaling, so "2500" gives 2500, and a value such as "2.5" throws FormatException,
			// which is not caught here.
			if (sDevType.CompareTo(com.prideren.zenberix.om.OMConstants.DEV_TYPE_TIMER)==0)
			{
				if (sEnc.Length == 0)
				{
					throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_MISSING_DEVICE_PAGES_ERR, this,
							"add_device_int");
				}

				if ((lInterval = Int64.Parse(getParam(oReadNM,
										NM.OM_TM_EXEC_FREQUENCY))) <= 0)
				{
					throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_BAD_PARM_ERR, this, 
							"add_device_int");
				}
			}
			else if (sDevType.CompareTo(com.prideren.zenberix.om.OMConstants.DEV_TYPE_CONNECTOR) == 0
					|| sDevType.CompareTo(com.prideren.zenberix.om.OMConstants.DEV_TYPE_BROADCAST_CONNECTOR) == 0)
			{
				if (sDevService == "" || sDevServiceSub == "" || sEnc == "")
				{
					throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_MISSING_DEVICE_PAGES_ERR, this, 
							"add_device_int");
				}
			}
			else if (sDevType.CompareTo(com.prideren.zenberix.om.OMConstants.DEV_TYPE_IO) == 0)
			{

				// For IO devices the open routine comes from a different field than in add_device
				// and uses short names such as client or input_file.
				sDevOpen = getParam(oReadNM, NM.OM_DEV_OPEN_ROUTINE);

				if (sDevOpen.CompareTo("client")==0 ||
					sDevOpen.CompareTo("broadcast_client")==0)
				{
					if (sEnc == "" || sDevService == "")
					{
						throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_MISSING_DEVICE_PAGES_ERR, this, 
								"add_device_int");
					}

					// The timeout is parsed only when the field is present at all; otherwise the
					// 4000 default stays.
					if (oReadNM.OMgetFieldCount(NM.OM_CLIENT_SLEEP_TIMEOUT) > 0)
					{
						if ((lInterval = Int64.Parse(
											getParam(oReadNM,
												NM.OM_CLIENT_SLEEP_TIMEOUT))) <= 0)
						{
							throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_BAD_PARM_ERR, this, 
									"add_device_int");
						}
					}
				}
				else if (sDevOpen.CompareTo("input_file")==0)
				{
					if (sDevService == "" || sEnc == "")
					{
						throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_MISSING_DEVICE_PAGES_ERR, this, 
								"add_device_int");
					}
				}
				else if (sDevOpen.CompareTo("output_file")==0 ||
						 sDevOpen.CompareTo("broadcast_output_file")==0)
				{
					// Output files need an encyclopaedia name only when a finish or start routine
					// is given.
					if (sEnc == "" && (sFinish != "" || sStart != ""))
					{
						throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_MISSING_DEVICE_PAGES_ERR, this, 
								"add_device_int");
					}
				}
			}
			else
			{
				// Every other type, including queue and external, is rejected here.
				throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_BAD_PARM_ERR, this, "add_device_int");
			}

			if (sDevType.CompareTo(com.prideren.zenberix.om.OMConstants.DEV_TYPE_TIMER)==0)
			{
				oVerse.OMaddTimer(sDevName, sLinkedDevice, lInterval,
						sEnc, sDevService, sFinish, sStart,
						null);

			}
			else if (sDevType.CompareTo(com.prideren.zenberix.om.OMConstants.DEV_TYPE_CONNECTOR)==0)
			{
				oVerse.OMaddConnector(sDevName, sRelatedDevice, sLinkedDevice,
						sEnc, sEncSub, sDevService, sDevServiceSub,
						sFinish, sStart, 1, null);
			}
			else if (sDevType.CompareTo(com.prideren.zenberix.om.OMConstants.DEV_TYPE_BROADCAST_CONNECTOR)==0)
			{
				oVerse.OMaddBroadcastConnector(sDevName, sRelatedDevice, sLinkedDevice,
										sEnc, sEncSub, sDevService, sDevServiceSub,
										sFinish, sStart, null);
			}
			else if (sDevType.CompareTo(com.prideren.zenberix.om.OMConstants.DEV_TYPE_IO)==0)
			{
				// An IO routine name not matched during validation passes through it and is
				// rejected only by the final else below.
				if (sDevOpen.CompareTo("client")==0)
				{
					// The sub-name comes before the encyclopaedia name, in the same slots where
					// add_device passes null and its fixed callbacks encyclopaedia.
					oVerse.OMaddClient(sDevName, sRelatedDevice, sLinkedDevice,
							sEncSub, sEnc, sDevService, sFinish, sStart,
							oVerse.OMgetSalvager(), lInterval, null, 1);
				}
				else if (sDevOpen.CompareTo("broadcast_client")==0)
				{
					oVerse.OMaddBroadcastClient(sDevName, sRelatedDevice, sLinkedDevice,
								sEncSub, sEnc, sDevService, sFinish, sStart,
								oVerse.OMgetSalvager(), lInterval, null, 1);
				}
				else if (sDevOpen.CompareTo("input_file")==0)
				{
					oVerse.OMaddInputFile(sDevName, sRelatedDevice, sLinkedDevice,
							sEncSub, sEnc, sDevService, sFinish,
							sStart, (String)null,
							null);
				}
				else if (sDevOpen.CompareTo("output_file")==0)
				{
					oVerse.OMaddOutputFile(sDevName, sRelatedDevice, sLinkedDevice,
							sEnc, sFinish, sStart);
				}
				else if (sDevOpen.CompareTo("broadcast_output_file")==0)
				{
					oVerse.OMaddBroadcastOutputFile(sDevName, sRelatedDevice, sLinkedDevice,
							sEnc, sFinish, sStart);
				}
				else
				{
					throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_BAD_PARM_ERR, this, 
							"add_device_int");
				}
			}
			else // different device type
			{
				throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_BAD_PARM_ERR, this, 
						"add_device_int");
			}
		}
	}
}
