/*
 * Wraps a User for the tree with image index 0 and the user's name as caption, renders it in a
 * UserControl, and passes Delete and Refresh straight to the User.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
   public class UserAdaptor : Adaptor, IDeletable, IRefreshable
   {
      private User user;

      public UserAdaptor(User user)
      {
         this.user = user;
      }

      public override int ImageIndex
      {
         get
         {
            // Returned as a literal 0 rather than through IconType.
            return 0;
         }
      }

      public override string Text
      {
         get
         {
            return user.Name;
         }
      }

      public override Control GetRenderer()
      {
         UserControl control = new UserControl();
         control.LoadUser(user);
         // Both control events go to this adaptor's Trigger handlers, so a delete or refresh
         // started inside the control is raised by the adaptor.
         control.ItemDeleted += new EventHandler(TriggerItemDeleted);
         control.RefreshRequired += new EventHandler(TriggerRefreshRequired);
         return control;
      }

      public override object Object
      {
         get
         {
            return user;
         }
      }

      public void Delete()
      {
         user.Delete();
      }

      public void Refresh()
      {
         user.Refresh();
      }
   }
}
