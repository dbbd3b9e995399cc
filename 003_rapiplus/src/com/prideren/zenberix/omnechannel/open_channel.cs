/*
 * Handles a request to open a named channel. It reads the name from field 23000 of the request,
 * looks up the object stored under that name with the ":ZenberixChannel" suffix, and calls
 * openChannel on it.
 */
namespace com.prideren.zenberix.omnechannel
{
  using System;

  using com.prideren.zenberix.om;

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='T:Zenberix.Omnechannel.open_channel']/*"/>
  internal class open_channel : ZenberixChannelPage
  {
    // public methods

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='M:Zenberix.Omnechannel.open_channel.#ctor']/*"/>
    public open_channel()
    {
      OMsetHelp("MNM_OMNECHANNEL_NAME 1 data\n");
    }

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='M:Zenberix.Omnechannel.open_channel.OMrunPage(Zenberix.Om.ZENBERIXVerse,System.String,Zenberix.Om.OMNM,Zenberix.Om.OMMessage,System.String)']/*"/>
    public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName,
        OMNM oReadNM, OMMessage oWriteMsg, string sLang)
    { 
      string channelname = OMPage.getParam(oReadNM, 23000);

      // For a channel named abc, the lookup key is abc:ZenberixChannel.
      object omchannel = oVerse.OMfetchObject(channelname + ":ZenberixChannel");

      // A missing object and an object of the wrong type raise different errors.
      if(omchannel == null)
        throw OMErrors.OMcreate(OMErrors.OMibERR_SRC.OMibERR_EmptyZenberixChannelName,
            this, "open_channel");

      ZenberixChannel channel;
      
      try
      { channel = (ZenberixChannel)omchannel; }
      catch(InvalidCastException)
      { 
        throw OMErrors.OMcreate(OMErrors.OMibERR_SRC.OMibERR_UnableToOpenZenberixChannel,
            this, "open_channel");
      }
      
      channel.openChannel();
    }
  }
}
