using System;
using com.prideren.rapi;

namespace Renvotia.Feed.Welteno.To.WelvoRix
{
    // admin callbacks: alerts that come without a session's callbacks are printed
    class MyAdmCallbacks : AdmCallbacks
    {
        public override void Alert(AlertInfo oInfo)
        {
            Console.WriteLine("Admin alert : " + oInfo.ConnectionId + " " + oInfo.AlertType + " (" + oInfo.RpCode + ") " + oInfo.Message);
        }
    }
}
