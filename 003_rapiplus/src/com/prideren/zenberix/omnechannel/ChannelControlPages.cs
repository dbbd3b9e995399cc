/*
 * Defines admin pages that each act on one named channel. Every page reads the channel name from
 * the request's OM_TM_DEST_NAME field and fetches the object stored under that name plus
 * ":ZenberixChannel". It raises OM_ERR_NOT_FOUND when nothing is stored there and OM_ERR_DEV_TYPE
 * when the object is not a ZenberixChannel. It then makes a single call on the channel, and none
 * of the pages writes to oWriteMsg. The help string set in each constructor lists the fields the
 * page expects.
 */
using com.prideren.zenberix.om;
using System;

namespace com.prideren.zenberix.omnechannel
{
	/// <summary>
	/// Adds the device named in the request's OM_TM_DEVICENAME field to the channel. The name is
	/// passed on without being checked here.
	/// </summary>
	class add_channel_transport : ZenberixChannelPage
	{
		public add_channel_transport()
		{
			OMsetHelp("MNM_OMNECHANNEL_NAME 1 data MNM_DEVICE_NAME 1 data\n");
		}

		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM,
			OMMessage oWriteMsg, string sLang)
		{
			string channel_name = OMPage.getParam(oReadNM, OMUtilityConstants.OM_TM_DEST_NAME);
			string device_name = OMPage.getParam(oReadNM, OMUtilityConstants.OM_TM_DEVICENAME);
			// Channels are stored under their name with a suffix, so a channel named "east" is
			// fetched as "east:ZenberixChannel".
			object fetch = oVerse.OMfetchObject(channel_name + ":" + "ZenberixChannel");

			if (fetch == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_NOT_FOUND, this, "add_channel_transport");
			}

			// The explicit cast throws InvalidCastException for any other stored type, and that is
			// mapped to OM_ERR_DEV_TYPE so the caller sees a framework error.
			ZenberixChannel channel;
			try
			{
				channel = (ZenberixChannel)fetch;
			}
			catch (InvalidCastException)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_DEV_TYPE, this, "add_channel_transport");
			}

			channel.addDevice(device_name);
		}
	}

	/// <summary>
	/// Sets the channel's initial recovery frequency from a value given in seconds, stored as
	/// milliseconds.
	/// </summary>
	class change_channel_init_recover_frequency : ZenberixChannelPage
	{
		public change_channel_init_recover_frequency()
		{
			OMsetHelp("MNM_OMNECHANNEL_NAME 1 data MNM_TM_EXEC_FREQUENCY 1 data\n");
		}

		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM,
			OMMessage oWriteMsg, string sLang)
		{
			string channel_name = OMPage.getParam(oReadNM, OMUtilityConstants.OM_TM_DEST_NAME);
			string tout = OMPage.getParam(oReadNM, 10012);
			object fetch = oVerse.OMfetchObject(channel_name + ":" + "ZenberixChannel");

			if (fetch == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_NOT_FOUND, this,
					"change_channel_init_recover_frequency");
			}

			ZenberixChannel channel;
			try
			{
				channel = (ZenberixChannel)fetch;
			}
			catch (InvalidCastException)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_DEV_TYPE, this,
					"change_channel_init_recover_frequency");
			}

			long timeout;
			try
			{
				timeout = (long)(Convert.ToDouble(tout) * 1000.0);
			}
			catch (FormatException)
			{
				throw OMErrors.OMcreate(6, this,
					"change_channel_init_recover_frequency");
			}
			catch (OverflowException)
			{
				throw OMErrors.OMcreate(6, this,
					"change_channel_init_recover_frequency");
			}

			channel.setInitRecoverFreq(timeout);
		}
	}

	/// <summary>
	/// Same as change_channel_init_recover_frequency, except that the milliseconds go to
	/// setRecoverFreq.
	/// </summary>
	class change_channel_recover_frequency : ZenberixChannelPage
	{
		public change_channel_recover_frequency()
		{
			OMsetHelp("MNM_OMNECHANNEL_NAME 1 data MNM_TM_EXEC_FREQUENCY 1 data\n");
		}

		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM,
			OMMessage oWriteMsg, string sLang)
		{
			string channel_name = OMPage.getParam(oReadNM, OMUtilityConstants.OM_TM_DEST_NAME);
			string tout = OMPage.getParam(oReadNM, 10012);
			object fetch = oVerse.OMfetchObject(channel_name + ":" + "ZenberixChannel");

			if (fetch == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_NOT_FOUND, this,
					"change_channel_recover_frequency");
			}

			ZenberixChannel channel;
			try
			{
				channel = (ZenberixChannel)fetch;
			}
			catch (InvalidCastException)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_DEV_TYPE, this,
					"change_channel_recover_frequency");
			}

			long timeout;
			try
			{
				// Same seconds-to-milliseconds conversion as above, so "30" gives 30000.
				timeout = (long)(Convert.ToDouble(tout) * 1000.0);
			}
			catch (FormatException)
			{
				throw OMErrors.OMcreate(6, this,
					"change_channel_recover_frequency");
			}
			catch (OverflowException)
			{
				throw OMErrors.OMcreate(6, this,
					"change_channel_recover_frequency");
			}

			channel.setRecoverFreq(timeout);
		}
	}

	/// <summary>
	/// Clears the channel's recovery trace. Only the channel name is needed.
	/// </summary>
	class clear_channel_recovery_trace : ZenberixChannelPage
	{
		public clear_channel_recovery_trace()
		{
			OMsetHelp("MNM_OMNECHANNEL_NAME 1 data\n");
		}

		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM,
			OMMessage oWriteMsg, string sLang)
		{
			string channel_name = OMPage.getParam(oReadNM, OMUtilityConstants.OM_TM_DEST_NAME);
			object fetch = oVerse.OMfetchObject(channel_name + ":" + "ZenberixChannel");

			if (fetch == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_NOT_FOUND, this, "clear_channel_recovery_trace");
			}

			ZenberixChannel channel;
			try
			{
				channel = (ZenberixChannel)fetch;
			}
			catch (InvalidCastException)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_DEV_TYPE, this, "clear_channel_recovery_trace");
			}

			channel.clearRecoveryTrace();
		}
	}

	/// <summary>
	/// Clears the channel's stored close messages. Only the channel name is needed.
	/// </summary>
	class clear_close_messages : ZenberixChannelPage
	{
		public clear_close_messages()
		{
			OMsetHelp("MNM_OMNECHANNEL_NAME 1 data\n");
		}

		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM,
			OMMessage oWriteMsg, string sLang)
		{
			string channel_name = OMPage.getParam(oReadNM, OMUtilityConstants.OM_TM_DEST_NAME);
			object fetch = oVerse.OMfetchObject(channel_name + ":" + "ZenberixChannel");

			if (fetch == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_NOT_FOUND, this, "clear_close_messages");
			}

			ZenberixChannel channel;
			try
			{
				channel = (ZenberixChannel)fetch;
			}
			catch (InvalidCastException)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_DEV_TYPE, this, "clear_close_messages");
			}

			channel.clearCloseMsgs();
		}
	}

	/// <summary>
	/// Clears the channel's stored open messages. Only the channel name is needed.
	/// </summary>
	class clear_open_messages : ZenberixChannelPage
	{
		public clear_open_messages()
		{
			OMsetHelp("MNM_OMNECHANNEL_NAME 1 data\n");
		}

		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM,
			OMMessage oWriteMsg, string sLang)
		{
			string channel_name = OMPage.getParam(oReadNM, OMUtilityConstants.OM_TM_DEST_NAME);
			object fetch = oVerse.OMfetchObject(channel_name + ":" + "ZenberixChannel");

			if (fetch == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_NOT_FOUND, this, "clear_open_messages");
			}

			ZenberixChannel channel;
			try
			{
				channel = (ZenberixChannel)fetch;
			}
			catch (InvalidCastException)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_DEV_TYPE, this, "clear_open_messages");
			}

			channel.clearOpenMsgs();
		}
	}

	/// <summary>
	/// Closes the named channel through ZenberixChannel.closeChannel and does nothing else.
	/// </summary>
	class close_channel : ZenberixChannelPage
	{
		public close_channel()
		{
			OMsetHelp("MNM_OMNECHANNEL_NAME 1 data\n");
		}

		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM,
			OMMessage oWriteMsg, string sLang)
		{
			string channel_name = OMPage.getParam(oReadNM, OMUtilityConstants.OM_TM_DEST_NAME);
			object fetch = oVerse.OMfetchObject(channel_name + ":" + "ZenberixChannel");

			if (fetch == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_NOT_FOUND, this, "close_channel");
			}

			ZenberixChannel channel;
			try
			{
				channel = (ZenberixChannel)fetch;
			}
			catch (InvalidCastException)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_DEV_TYPE, this, "close_channel");
			}

			channel.closeChannel();
		}
	}

	/// <summary>
	/// Turns off broadcast on the named channel.
	/// </summary>
	class disable_channel_broadcast : ZenberixChannelPage
	{
		public disable_channel_broadcast()
		{
			OMsetHelp("MNM_OMNECHANNEL_NAME 1 data\n");
		}

		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM,
			OMMessage oWriteMsg, string sLang)
		{
			string channel_name = OMPage.getParam(oReadNM, OMUtilityConstants.OM_TM_DEST_NAME);
			object fetch = oVerse.OMfetchObject(channel_name + ":" + "ZenberixChannel");

			if (fetch == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_NOT_FOUND, this, "disable_channel_broadcast");
			}

			ZenberixChannel channel;
			try
			{
				channel = (ZenberixChannel)fetch;
			}
			catch (InvalidCastException)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_DEV_TYPE, this, "disable_channel_broadcast");
			}

			channel.disableBroadcast();
		}
	}

	/// <summary>
	/// Turns off the heartbeat on the named channel.
	/// </summary>
	class disable_channel_heartbeat : ZenberixChannelPage
	{
		public disable_channel_heartbeat()
		{
			OMsetHelp("MNM_OMNECHANNEL_NAME 1 data\n");
		}

		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM,
			OMMessage oWriteMsg, string sLang)
		{
			string channel_name = OMPage.getParam(oReadNM, OMUtilityConstants.OM_TM_DEST_NAME);
			object fetch = oVerse.OMfetchObject(channel_name + ":" + "ZenberixChannel");

			if (fetch == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_NOT_FOUND, this, "disable_channel_heartbeat");
			}

			ZenberixChannel channel;
			try
			{
				channel = (ZenberixChannel)fetch;
			}
			catch (InvalidCastException)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_DEV_TYPE, this, "disable_channel_heartbeat");
			}

			channel.disableHeartbeat();
		}
	}

	/// <summary>
	/// Turns off throttling on the named channel; it uses the same lookup and error mapping as the
	/// other pages.
	/// </summary>
	class disable_channel_throttling : ZenberixChannelPage
	{
		public disable_channel_throttling()
		{
			OMsetHelp("MNM_OMNECHANNEL_NAME 1 data\n");
		}

		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM,
			OMMessage oWriteMsg, string sLang)
		{
			string channel_name = OMPage.getParam(oReadNM, OMUtilityConstants.OM_TM_DEST_NAME);
			object fetch = oVerse.OMfetchObject(channel_name + ":" + "ZenberixChannel");

			if (fetch == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_NOT_FOUND, this, "disable_channel_throttling");
			}

			ZenberixChannel channel;
			try
			{
				channel = (ZenberixChannel)fetch;
			}
			catch (InvalidCastException)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_DEV_TYPE, this, "disable_channel_throttling");
			}

			channel.disableThrottling();
		}
	}
}
