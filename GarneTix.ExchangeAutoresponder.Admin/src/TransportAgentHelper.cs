/*
 * Reads and rewrites Exchange's agents.config as XML. UpdateTransportAgentsList parses the
 * agentList entries into a static cached list, which Agents, IsAgentInstalled and IsAgentEnabled
 * read. Each change method goes through Change, which loads the file, edits it, saves it and
 * rereads the list, so the cache follows every write. This agent is recognised by a case-sensitive
 * match of its name with DEFS.APP_AGENT_NAME.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using GarneTix.ExchangeAutoresponder.Library;

namespace GarneTix.ExchangeAutoresponder.Admin
{
	/// <summary>
	/// One entry of Exchange's transport agent list.
	/// </summary>
	public class TransportAgentInfo
	{
		public string Name { get; set; }
		public string AssemblyPath { get; set; }
		public bool Enabled { get; set; }
	}

	/// <summary>
	/// Reads and changes Exchange's transport agent list, agents.config under
	/// %ExchangeInstallPath%TransportRoles\Shared, which Exchange reads at its start.
	/// </summary>
	public static class TransportAgentHelper
	{
		private static List<TransportAgentInfo> agents = new List<TransportAgentInfo>();

		public static List<TransportAgentInfo> Agents
		{
			get { return agents; }
		}

		/// <summary>
		/// Throws when no Exchange server is installed here.
		/// </summary>
		public static string ConfigPath
		{
			get
			{
				string installPath = Environment.GetEnvironmentVariable("ExchangeInstallPath");
				if (string.IsNullOrEmpty(installPath))
					throw new InvalidOperationException("Microsoft Exchange is not installed on this server (ExchangeInstallPath is not set).");
				return Path.Combine(installPath, "TransportRoles", "Shared", "agents.config");
			}
		}

		/// <summary>
		/// Rereads the list; without Exchange the list is empty.
		/// </summary>
		public static void UpdateTransportAgentsList()
		{
			var list = new List<TransportAgentInfo>();
			try
			{
				foreach (XmlElement elem in Load().SelectNodes("/configuration/mexRuntime/agentList/agent"))
				{
					list.Add(new TransportAgentInfo
					{
						Name = elem.GetAttribute("name"),
						AssemblyPath = elem.GetAttribute("assemblyPath"),
						Enabled = string.Equals(elem.GetAttribute("enabled"), "true", StringComparison.OrdinalIgnoreCase),
					});
				}
			}
			finally
			{
				// Set in finally, so a failed read leaves an empty list rather than the old
				// entries; the exception still reaches the caller.
				agents = list;
			}
		}

		public static bool IsAgentInstalled()
		{
			// Reads the cached list only, so the answer is current only after
			// UpdateTransportAgentsList or a change.
			return agents.Any(a => a.Name == DEFS.APP_AGENT_NAME);
		}

		public static bool IsAgentEnabled()
		{
			return agents.Any(a => a.Name == DEFS.APP_AGENT_NAME && a.Enabled);
		}

		/// <summary>
		/// Adds this agent, enabled, at the end of the list, replacing an earlier entry.
		/// </summary>
		public static void InstallAgent(string assemblyPath)
		{
			Change(doc =>
			{
				RemoveAgent(doc);
				var elem = doc.CreateElement("agent");
				elem.SetAttribute("name", DEFS.APP_AGENT_NAME);
				elem.SetAttribute("baseType", "Microsoft.Exchange.Data.Transport.Routing.RoutingAgentFactory");
				// classFactory holds the factory's full type name and assemblyPath the file it
				// loads from, so the two must describe the same assembly.
				elem.SetAttribute("classFactory", typeof(GarneTix.ExchangeAutoresponder.Agent.ZENVIVOAgentFactory).FullName);
				elem.SetAttribute("assemblyPath", assemblyPath);
				elem.SetAttribute("enabled", "true");
				doc.SelectSingleNode("/configuration/mexRuntime/agentList").AppendChild(elem);
			});
		}

		public static void SetAgentEnabled(bool enabled)
		{
			Change(doc =>
			{
				foreach (XmlElement elem in FindAgent(doc))
					elem.SetAttribute("enabled", enabled ? "true" : "false");
			});
		}

		public static void UninstallAgent()
		{
			Change(RemoveAgent);
		}

		private static XmlDocument Load()
		{
			var doc = new XmlDocument();
			// With no resolver, external DTDs and entities named in the file are not fetched.
			doc.XmlResolver = null;
			doc.Load(ConfigPath);
			return doc;
		}

		private static void Change(Action<XmlDocument> change)
		{
			// The order is load, edit, save, reread; a throw at any step skips the later ones, so
			// a failed edit saves nothing.
			var doc = Load();
			change(doc);
			doc.Save(ConfigPath);
			UpdateTransportAgentsList();
		}

		private static List<XmlElement> FindAgent(XmlDocument doc)
		{
			// The matches are copied into a list so that removing nodes in the caller's loop does
			// not disturb the enumeration.
			return doc.SelectNodes("/configuration/mexRuntime/agentList/agent").Cast<XmlElement>()
				.Where(e => e.GetAttribute("name") == DEFS.APP_AGENT_NAME).ToList();
		}

		private static void RemoveAgent(XmlDocument doc)
		{
			foreach (XmlElement elem in FindAgent(doc))
				elem.ParentNode.RemoveChild(elem);
		}
	}
}
