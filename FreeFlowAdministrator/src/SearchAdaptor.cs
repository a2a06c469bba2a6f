/*
 * Presents a Server as a fixed "Search" entry with the search-configuration icon, rendered by a
 * SearchControl loaded with that server.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
    public class SearchAdaptor : Adaptor
    {
        private Server server;
        public SearchAdaptor(Server server)
        {
	        this.server = server;
        }

        public override string Text
        {
            get
            {
                return "Search";
            }
        }

        public override object Object
        {
            get
            {
                return server;
            }
        }

        public override int ImageIndex 
        {
            get 
            {
                // The IconType value is cast to int to serve as an image index.
                return (int)IconType.SearchConfiguration;
            }
        }

        public override Control GetRenderer()
        {
            // No events of the control are subscribed, so it raises no refresh or delete requests
            // through this adaptor.
            SearchControl control = new SearchControl();
            control.LoadServer(server);
            return control;
        }
    }
}
