/*
 * Base for connected objects whose contents can be reloaded from the server.
 */
using System;

namespace FreeFlow.Client
{
	[Serializable]
	public abstract class Refreshable : Connectable
	{
		public abstract void RefreshItems();
	}
}
