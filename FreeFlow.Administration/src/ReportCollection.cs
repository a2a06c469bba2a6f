/*
 * Builds a fixed list of four reports over the folder and alert tables. Each report pairs a
 * display name and a description with a SQL query whose column aliases become readable headings.
 * The constructor itself runs no query; it only builds the Report objects.
 */
using System;
using System.Collections.Generic;

namespace FreeFlow.Administration
{
	/// <summary>
	/// The reports the library offers on a server's database.
	/// </summary>
	public class ReportCollection : List<Report>
	{
		internal ReportCollection(Server server)
		{
			Add(new Report(server, "Folders by map and stage",
				"SELECT eMapName AS \"Map\", eStageName AS \"Stage\", COUNT(*) AS \"Folders\" FROM eFolder GROUP BY eMapName, eStageName ORDER BY eMapName, eStageName",
				"The number of folders at each stage of each map"));
			// A non-empty eLockedBy marks a locked folder, and ordering by eLockedSince lists the
			// longest-held locks first.
			Add(new Report(server, "Locked folders",
				"SELECT eFolderID AS \"Folder ID\", eFolderName AS \"Name\", eLockedBy AS \"Locked by\", eLockedAction AS \"Action\", eLockedSince AS \"Since\" FROM eFolder WHERE eLockedBy <> '' ORDER BY eLockedSince",
				"The folders that are locked, and by whom"));
			// server.GetDate is concatenated into the SQL text, so the deadline is compared
			// against whatever current-date expression the server supplies.
			Add(new Report(server, "Overdue folders",
				"SELECT eFolderID AS \"Folder ID\", eFolderName AS \"Name\", eMapName AS \"Map\", eStageName AS \"Stage\", eDeadline AS \"Deadline\" FROM eFolder WHERE eDeadline < " + server.GetDate + " ORDER BY eDeadline",
				"The folders whose deadline has passed"));
			Add(new Report(server, "Alerts by user",
				"SELECT eUserName AS \"User\", COUNT(*) AS \"Alerts\" FROM eAlert GROUP BY eUserName ORDER BY eUserName",
				"The number of alerts each user has"));
		}
	}
}
