using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // context of a bar replay request; redone once its price reference data is there
    internal class GetBarsRqCtx : BaseRqCtx
    {
        private IhConn PRI_oConn;
        private ReplayBarParams PRI_oParams;

        protected internal GetBarsRqCtx(IhConn oConn, ReplayBarParams oParams)
        {
            PRI_oConn = oConn;
            PRI_oParams = oParams;
        }

        public ReplayBarParams Params
        {
            get { return PRI_oParams; }
        }

        protected internal override void redo()
        {
            try
            {
                PRI_oConn.getBars(PRI_oParams);
            }
            catch (OMException oEx)
            {
                PRI_oConn.Engine.invokeBarReplayCb(new BarReplayInfo(PRI_oParams, oEx.OMgetFirstError()));
            }
        }
    }
}
