/*
 * Base for per-request context objects passed through callbacks, with one overridable hook.
 */
using OMErrors = com.prideren.zenberix.om.OMErrors;
using OMException = com.prideren.zenberix.om.OMException;
using OMLogger = com.prideren.zenberix.om.OMLogger;
using OMNM = com.prideren.zenberix.om.OMNM;
using OMRequest = com.prideren.zenberix.om.OMRequest;
using OMResponse = com.prideren.zenberix.om.OMResponse;
using ZenberixStreamEngine = com.prideren.zenberix.ose.ZenberixStreamEngine;
using RqCb = com.prideren.zenberix.ose.RqCb;
using WatchCb = com.prideren.zenberix.ose.WatchCb;
using WatchInfo = com.prideren.zenberix.ose.WatchInfo;

namespace com.prideren.rapi
{
// -------------------------------------------------------------------------//
// base class for common data and methods for processing all responses
internal class BaseRqCtx
{
   /// <summary>
   /// Virtual no-op, so a subclass that needs the hook must override it.
   /// </summary>
   protected internal virtual void redo(){}
}
}
