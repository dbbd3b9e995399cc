/*
 * Handles the reply to an aggregator query by turning the response code into an AggregatorInfo for
 * the engine.
 */
namespace com.prideren.rapi {
	using com.prideren.zenberix.om;

	internal class IsThereAnAggregatorRqCb : BaseRqCb {
        public IsThereAnAggregatorRqCb(BaseConn oConn)
            : base(oConn) {
        }

        /// <summary>
        /// The engine callback runs before removeRq, so the request is still registered while the
        /// callback executes.
        /// </summary>
        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode) {
            AggregatorInfo oInfo = new AggregatorInfo(iRpCode);

            PRO_oEngine.invokeAggregatorCb(oInfo);

            removeRq(oRq);
        }
        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext) {
        }
    }
}
