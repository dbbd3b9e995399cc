/*
 * Sends messages through an OMStream from a background thread. Callers append message bytes to a
 * shared buffer under a lock on PRO_oTrigger and then signal it. OMrun takes what has gathered,
 * empties the buffer and writes the bytes to the stream outside the lock. Start-up settings come
 * from MML_INIT_OUTBUF_SIZE and MML_WRAP_ON_SEND, and closing lets pending bytes drain through the
 * run loop before the stream is closed.
 */
using System;

namespace com.prideren.zenberix.om{
	using System.Threading;
	class OMOutputDevice:OMDevice
	{
		protected internal OMOutputDevice(String sName,
			OMStatus oStatus,
			OMStream oStream,
			OMNotifier oController,
			OMDeviceInfo oDeviceInfo,
			OMRendezvous oLock,
			ThreadPriority iPriority,
			bool bLockClose) :
			base(sName,
			oStatus,
			oController,
			oDeviceInfo,
			oLock,
			bLockClose)
		{
			initOutputDevice(sName, oStatus, oStream, iPriority);
		}

		protected internal OMOutputDevice(String sName,
			OMStatus oStatus,
			OMStream oStream,
			OMNotifier oController,
			OMDeviceInfo oDeviceInfo,
			OMRendezvous oLock,
			bool bLockClose) :
			base(sName,
			oStatus,
			oController,
			oDeviceInfo,
			oLock,
			bLockClose)
		{
			initOutputDevice(sName, oStatus, oStream, OMTags.DEFAULT_PRIORITY);
		}

		/// <summary>
		/// The buffer size defaults to 8192 when the variable is unset. MML_WRAP_ON_SEND must be
		/// exactly yes or no; any other value raises OM_INVALID_ENVIRONMENT. The stream, trigger
		/// and buffer are all set before the thread is started.
		/// </summary>
		protected internal virtual void initOutputDevice(String sName,
			OMStatus oStatus,
			OMStream oStream,
			ThreadPriority iPriority)
		{
			String sInitBufSize;
			int iBufSize;
			sInitBufSize = OMMisc.OMgetEnv("MML_INIT_OUTBUF_SIZE");
			if(sInitBufSize != null) {
				// Convert.ToInt32 throws FormatException for a non-numeric value.
				iBufSize = Convert.ToInt32(sInitBufSize);
			} else {
				iBufSize = 8192;
			}
			String sWrapOnSend;
			sWrapOnSend = OMMisc.OMgetEnv("MML_WRAP_ON_SEND");
			if(sWrapOnSend == null) {
				PRO_bWrapOnSend = false;
			} else {
				if(sWrapOnSend.CompareTo("yes") == 0) {
					PRO_bWrapOnSend = true;
				} else {
					if(sWrapOnSend.CompareTo("no") == 0) {
						PRO_bWrapOnSend = false;
					} else {
						throw OMErrors.OMcreate(
							OMErrors.OM_INVALID_ENVIRONMENT, 
							this, 
							"initOutputDevice");
					}
				}
			}
			setStream(oStream);
			PRO_bDeferClose = false;
			PRO_oTrigger = new OMRendezvous();
			PRO_oBuffer = new OMByteBuffer(iBufSize);
			sName = sName + ":output";
			// The thread is named after the device with an :output suffix and marked as
			// background, so it does not keep the process alive.
			PRO_oThread = new Thread(new ThreadStart(this.Run));
			PRO_oThread.Name = sName;
			OMMisc.OMaddToProcGroup(PRO_oThread);
			PRO_oThread.Priority = iPriority;
			PRO_oThread.IsBackground = true;
			PRO_oThread.Start();
		}

		public virtual OMStream OMgetStream() {
			return PRO_oStream;
		}

		public virtual OMStreamMeters OMgetStreamMeters() {
			return PRO_oStream.OMgetMeters();
		}

		public virtual OMStreamMeters OMgetLifeTimeMeters() {
			return PRO_oStream.OMgetLifeTimeMeters();
		}

		public virtual void OMresetStreamMeters() {
			PRO_oStream.OMresetMeters();
		}

		public virtual OMByteBuffer OMgetBuffer() {
			return PRO_oBuffer;
		}

		public bool OMwrapOnSend() {
			return PRO_bWrapOnSend;
		}

		/// <summary>
		/// Unlike OMqueueMessage, refuses to take data while the status is disabled.
		/// </summary>
		public virtual void OMsendMessage(OMMessage oMsg) {
			if(oMsg == null) {
				throw OMErrors.OMcreate(
					OMErrors.OM_NULL_DATA_STRUCTURE, 
					this, 
					"OMsendMessage");
			}
			if(!PRO_oStatus.OMisEnabled()) {
				throw OMErrors.OMcreate(
					OMErrors.OM_STREAM_DISABLED, 
					this, 
					"OMsendMessage");
			}
			lock(PRO_oTrigger) {
				// When wrapping is on, each message is wrapped as it is appended, so OMrun writes
				// the gathered bytes raw.
				if(PRO_bWrapOnSend) {
					PRO_oBuffer.OMappend(PRO_oStream.wrapMessage(oMsg.OMgetBuffer()));
				} else {
					PRO_oBuffer.OMappend(oMsg.OMgetBuffer());
				}
				PRO_oTrigger.OMsignal(OMRendezvous.OM_OR, OMRendezvous.OM_SET, true);
			}
		}

		/// <summary>
		/// Appends even while the device is disabled. The data waits in the buffer and the trigger
		/// fires only when the device is enabled; enable signals it later.
		/// </summary>
		public virtual void OMqueueMessage(OMMessage oMsg) {
			if(oMsg == null) {
				throw OMErrors.OMcreate(
					OMErrors.OM_NULL_DATA_STRUCTURE, 
					this, 
					"OMqueueMessage");
			}
			lock(PRO_oTrigger) {
				if(PRO_bWrapOnSend) {
					PRO_oBuffer.OMappend(PRO_oStream.wrapMessage(oMsg.OMgetBuffer()));
				} else {
					PRO_oBuffer.OMappend(oMsg.OMgetBuffer());
				}
				if(PRO_oStatus.OMisEnabled()) {
					PRO_oTrigger.OMsignal(OMRendezvous.OM_OR, OMRendezvous.OM_SET, true);
				}
			}
		}

		protected internal virtual void setStream(OMStream oStream) {
			if(oStream == null) {
				throw OMErrors.OMcreate(
					OMErrors.OM_NULL_DATA_STRUCTURE, 
					this, 
					"setStream");
			}
			PRO_oStream = oStream;
		}

		protected override void doOpen() {
			OMIODeviceInfo oInfo;
			oInfo = (OMIODeviceInfo)OMgetDeviceInfo();
			if(oInfo != null) {
				oInfo.OMsetOutputBuffer(OMgetBuffer());
				oInfo.OMsetOutputStatus(OMgetStatus());
			}
		}

		/// <summary>
		/// Clears the buffer and status references from the device info, then enables the device so
		/// the run thread can wake and finish.
		/// </summary>
		protected override void doClose() {
			OMIODeviceInfo oInfo;
			oInfo = (OMIODeviceInfo)OMgetDeviceInfo();
			if(oInfo != null) {
				oInfo.OMsetOutputStatus(null);
				oInfo.OMsetOutputBuffer(null);
			}
			//enable output device so thread can release
			enable_internal();
			lock(PRO_oTrigger) {
				if(PRO_oBuffer.OMgetCurLen() > 0) {
					//Defer close to run loop.  If we close now, data will probably stay in the
					//buffer and won't get sent.
					PRO_bOkToRun = true;
					PRO_bDeferClose = true;
				} else {
					PRO_oStream.OMcloseStream();
				}
			}
			PRO_oTrigger.OMsignal(OMRendezvous.OM_OR, OMRendezvous.OM_SET, true);
		}

		protected override void doSignal() {
			if(PRO_oLock != null) {
				PRO_oLock.OMsignal(OMRendezvous.OM_OR, OMRendezvous.OM_SET, true);
			}
		}

		/// <summary>
		/// One pass of the output loop. It clears the trigger, then, under the lock, takes the
		/// pending bytes and empties the shared buffer, so senders can keep appending while the
		/// write runs outside the lock.
		/// </summary>
		public override void OMrun() {
			OMByteBuffer oBuf = null;
			bool bDoIt;
			//reset output device if signaled
			PRO_oTrigger.OMsignalAndReset(OMRendezvous.OM_SET, false);
			try {
				lock(PRO_oTrigger) {
					//see if we need to write
					if(PRO_oBuffer.OMgetCurLen() > 0) {
						if(PRO_oStream != null) {
							oBuf = new OMByteBuffer(PRO_oBuffer); //doesn't duplicate data array
							bDoIt = true;
							PRO_oBuffer.OMreset();
						} else {
							bDoIt = false;
						}
					} else {
						bDoIt = false;
					}
				}
				if(bDoIt) {
					if(PRO_bWrapOnSend) {
						PRO_oStream.OMputBufRaw(oBuf);
					} else {
						PRO_oStream.OMputBuf(oBuf);
					}
				}
			} catch(OMException oE) {
				// Errors are logged only while the device is meant to be running, then rethrown.
				if(PRO_bOkToRun) {
					OMMisc.OMlog("" + this + "(" + OMgetDeviceName() + ") : " + oE);
				}
				throw oE;
			} finally {
				// After a deferred close this pass is the last one, and clearing PRO_bOkToRun
				// makes the block below close the stream.
				if(PRO_bDeferClose) {
					PRO_bOkToRun = false;
				}
				lock(PRO_oTrigger) {
					if(!PRO_bOkToRun) {
						if(PRO_oStream != null) {
							try {
								PRO_oStream.OMcloseStream();
							} catch(OMException oE) {
								OMMisc.OMlog("" + this + " : " + oE);
							} catch(SystemException oE) {
								OMMisc.OMlog("" + this + " RuntimeException : " + oE);
							}
						}
					}
				}
			}
		}

		protected internal override void enable() {
			base.enable();
			PRO_oTrigger.OMsignal(OMRendezvous.OM_OR, OMRendezvous.OM_SET, true);
		}

		/// <summary>
		/// Records the calling thread's hash code as the output handler.
		/// </summary>
		protected internal override void setHandler(OMDeviceInfo oDvInfo) {
			((OMIODeviceInfo)oDvInfo).OMsetOutputHandler(Thread.CurrentThread.GetHashCode());
		}

		protected internal override bool checkHandler(OMDeviceInfo oDvInfo) {
			return ((OMIODeviceInfo)oDvInfo).OMisOutputHandler();
		}

		protected internal OMStream PRO_oStream;
		protected internal OMMessage PRO_oMsg;
		protected internal OMByteBuffer PRO_oBuffer;
		protected internal OMRendezvous PRO_oTrigger;
		protected internal bool PRO_bDeferClose;
		protected internal bool PRO_bWrapOnSend;
	}
}
