namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">
    ///Login Info request context.</newpara></summary>
    internal class LoginInfoRqCtx : BaseRqCtx
    {
        // The user class provided.
        private object PRI_oUserCtx;

        // Did we get our rqHdl message?
        private bool PRI_bRcvdRqHndlRp;
        public bool RcvdRqHndlRp { get => PRI_bRcvdRqHndlRp; set => PRI_bRcvdRqHndlRp = value; }
        public object Context { get => PRI_oUserCtx; set => PRI_oUserCtx = value; }

        /// <summary>
        /// Starts with no rq hndl received. LoginInfoRqCb sets the flag so the response handler
        /// knows whether a profile was already delivered.
        /// </summary>
        public LoginInfoRqCtx(object oUserCtxIn)
        {
            PRI_oUserCtx = oUserCtxIn;
            PRI_bRcvdRqHndlRp = false;
        }   // End of constructor LoginInfoRqCtx.
    }   // End of class LoginInfoRqCtx.
}
