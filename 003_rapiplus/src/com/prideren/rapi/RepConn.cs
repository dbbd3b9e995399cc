/*
 * Represents the connection to the repository server. Its proceed, session and logout steps are
 * passed on to the engine's repository-specific methods, and it sends agreement list requests. The
 * constructor builds one ListAgreementsRqCb that every listAgreements call shares. Replies for
 * accepted and unaccepted lists therefore come back through the same callback and are told apart
 * by their context object.
 */
using System;
using om = com.prideren.zenberix.om;
using os = com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
	/// <summary>Repository Server Connection</summary>
	internal class RepConn : BaseConn
	{
		protected internal ListAgreementsRqCb PRO_oListAgreementsRqCb;
		
        /// <summary>Return a user friendly name for this connection type.</summary>
        ///
        /// <remarks>
        /// Used for debugging / logging.
        /// </remarks>
		public override string Description()
		{
            return "Repository Connection";
		}
		/// <summary>Return Connection Id.</summary>
	
		public override ConnectionId ConnectionId
		{
			get
			{
				return com.prideren.rapi.ConnectionId.Repository;
			}
			
		}
		
        /// <summary>Constructor</summary>
		public RepConn(REngine oEngine, System.String sName) : base(oEngine, sName)
		{
			// Runs in the constructor so the callback exists before any listAgreements call can
			// hand it to addRq.
			init();
		}
		
		protected internal void init()
		{
			PRO_oListAgreementsRqCb = new ListAgreementsRqCb(this);
		}
		
		public override bool okToProceed(bool bRendezvous, bool bStrict, out int iCodeIn)
		{
			return PRO_oEngine.okToProceedRepository(bRendezvous, bStrict, out iCodeIn);
		}
		
		public override void  doneProceeding()
		{
			PRO_oEngine.doneProceedingRepository();
		}

        /// <summary>
        /// eEvent is not passed on; the engine acts on its own repository session state.
        /// </summary>
        public override void manageSession(ConnEvent eEvent)
		{
		    PRO_oEngine.manageRepositorySession();
		}
        
        public override void sessionLogout()
        {
            // A logout tried while session management is still starting cannot go through yet, so
            // the engine is flagged to log out as soon as it can. The three other listed codes are
            // dropped silently. Any other error is rethrown with its original stack.
            try
            {
                PRO_oEngine.logoutRepository();
            }
            catch (om.OMException ex)
            {
                int iRp = ex.OMgetLastError();
                if (iRp == Constants.LOGOUT_WHILE_SESSION_MANAGEMENT_INITIATING)
                {
                    PRO_oEngine.RepositoryLogoutAsap = true;
                }
                else if (iRp == Constants.MSG_SENT_BEFORE_SESSION_UP || iRp == Constants.UNABLE_TO_LOGOUT || iRp == Constants.UNABLE_TO_DO_OPERATION)
                {
                }
                else
                {
                    throw ;
                }
            }
        }

		protected internal void listAgreements(bool bAccepted, System.Object oContext)
		{
			// With no session object, no request can be queued, so the call fails with
			// UNABLE_TO_DO_OPERATION instead of dereferencing null.
			if (PRO_oOse == null)
			{
				throw om.OMErrors.OMcreate(Constants.UNABLE_TO_DO_OPERATION, this, "listAgreements");
			}
			om.OMNM oRpNM = new om.OMNM();
			if (bAccepted == true)
			{
				oRpNM.OMaddData(Constants.MESSAGE_TEMPLATE_ID, Constants.LIST_ACCEPTED_AGREEMENTS_RQ);
			}
			else
			{
				oRpNM.OMaddData(Constants.MESSAGE_TEMPLATE_ID, Constants.LIST_UNACCEPTED_AGREEMENTS_RQ);
			}
			// The context carries bAccepted alongside the caller's object so the shared callback
			// can tell which list a reply belongs to.
			ListAgreementsRqCtx oCtx = new ListAgreementsRqCtx(bAccepted, oContext);
			PRO_oOse.addRq(oRpNM, PRO_oListAgreementsRqCb, oCtx);
		}
	}
}
