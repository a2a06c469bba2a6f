/*
 * Wraps a DesignerLog as a tree adaptor whose caption shows the log's Count and whose renderer is
 * an AuthenticationFailuresControl loaded with that log; Refresh and Clear pass straight to the
 * log.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
   public class AuthenticationFailuresAdaptor : Adaptor,IRefreshable, IClearable
   {
      private DesignerLog log;

      public AuthenticationFailuresAdaptor(DesignerLog log)
      {
         this.log = log;
      }

      public override string Text
      {
         get
         {
            // Built on each read, so a log with a Count of 3 gives "Authentication Failures (3)".
            return "Authentication Failures (" + log.Count + ")";
         }
      }

      public override Control GetRenderer()
      {
         AuthenticationFailuresControl control = new AuthenticationFailuresControl();
         control.LoadDesignerLog(log);
         // Each call builds a new control and routes its RefreshRequired event to this adaptor's
         // TriggerRefreshRequired.
         control.RefreshRequired += new EventHandler(TriggerRefreshRequired);
         return control;
      }

      public override object Object
      {
         get
         {
            return log;
         }
      }

      public void Refresh()
      {
         log.Refresh();
      }

      public void Clear()
      {
         log.Clear();
      }
   }
}
