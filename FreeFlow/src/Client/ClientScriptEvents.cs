using System;
using System.Collections.Generic;
using System.Xml;

namespace FreeFlow.Client
{
	/// <summary>
	/// The Event children of a field's EventList element; a null element gives an empty list.
	/// </summary>
	[Serializable]
	public class ClientScriptEvents
	{
		private List<ClientScriptEvent> events = new List<ClientScriptEvent>();

		public ClientScriptEvents(XmlElement eventList)
		{
			if (eventList != null)
			{
				foreach (XmlNode node in eventList.ChildNodes)
				{
					if (node is XmlElement)
						events.Add(new ClientScriptEvent((XmlElement)node));
				}
			}
		}

		public int Count
		{
			get { return events.Count; }
		}

		public ClientScriptEvent this[int index]
		{
			get { return events[index]; }
		}
	}
}
