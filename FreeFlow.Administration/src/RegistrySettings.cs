/*
 * Stores the engine's machine-wide settings as named values under one registry key, with every
 * public property passing straight through to a pair of typed helpers. Numbers go through ReadInt
 * and WriteInt as DWORD values, switches ride on the same integer path as 1 or 0, and text goes
 * through ReadString and WriteString as string values. Nothing is cached: each property access
 * opens the key, touches one value and closes it again. Two reads can therefore differ if another
 * process writes in between.
 */
using System;
using Microsoft.Win32;

namespace FreeFlow.Administration
{
	/// <summary>
	/// The engine's settings on this machine, kept as values of the registry key
	/// HKEY_LOCAL_MACHINE\SOFTWARE\FreeFlow\Engine named after the properties. Each read and
	/// write goes to the registry at once; a value not yet set reads as 0, false or empty.
	/// </summary>
	public class RegistrySettings
	{
		/// <summary>
		/// The path is relative to HKEY_LOCAL_MACHINE, and both Read and Write open this same
		/// subkey, so changing it moves every setting at once.
		/// </summary>
		private const string keyName = @"SOFTWARE\FreeFlow\Engine";

		/// <summary>
		/// Holds no state, since all registry access is static, so any two instances behave the
		/// same.
		/// </summary>
		public RegistrySettings()
		{
		}

		#region Registry access
		/// <summary>
		/// OpenSubKey with one argument opens the key read-only. The method returns null both when
		/// the key does not exist and when the named value is absent, and the typed readers turn
		/// that null into their defaults.
		/// </summary>
		private static object Read(string name)
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName))
			{
				return key == null ? null : key.GetValue(name);
			}
		}

		/// <summary>
		/// CreateSubKey opens the key for writing and creates it if it is missing, so the first
		/// write on a fresh machine does not depend on the key already existing.
		/// </summary>
		private static void Write(string name, object value, RegistryValueKind kind)
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyName))
			{
				key.SetValue(name, value, kind);
			}
		}

		private static int ReadInt(string name)
		{
			object value = Read(name);
			// Convert.ToInt32 also accepts a value stored as text, for example "30" gives 30. Text
			// that is not a number throws FormatException.
			return value == null ? 0 : Convert.ToInt32(value);
		}

		private static void WriteInt(string name, int value)
		{
			Write(name, value, RegistryValueKind.DWord);
		}

		private static bool ReadBool(string name)
		{
			// Any non-zero value counts as true, so a stored 2 reads as true, while WriteBool only
			// writes 1 or 0.
			return ReadInt(name) != 0;
		}

		private static void WriteBool(string name, bool value)
		{
			WriteInt(name, value ? 1 : 0);
		}

		private static string ReadString(string name)
		{
			object value = Read(name);
			// A value of another registry kind comes back through ToString, for example a DWORD 5
			// reads as "5".
			return value == null ? "" : value.ToString();
		}

		private static void WriteString(string name, string value)
		{
			// Null is stored as an empty string, so a cleared setting reads back as "" exactly
			// like one never written.
			Write(name, value ?? "", RegistryValueKind.String);
		}
		#endregion

		#region Numbers
		/// <summary>
		/// Each property passes its own name as the registry value name. Renaming one of these
		/// strings makes that setting read as 0 until it is written again.
		/// </summary>
		public int ScriptTimeout { get { return ReadInt("ScriptTimeout"); } set { WriteInt("ScriptTimeout", value); } }
		public int JScriptNetScriptTimeout { get { return ReadInt("JScriptNetScriptTimeout"); } set { WriteInt("JScriptNetScriptTimeout", value); } }
		public int QueryTimeout { get { return ReadInt("QueryTimeout"); } set { WriteInt("QueryTimeout", value); } }
		public int LoginTimeout { get { return ReadInt("LoginTimeout"); } set { WriteInt("LoginTimeout", value); } }
		public int MaximumSimultaneousAsynchronousJobs { get { return ReadInt("MaximumSimultaneousAsynchronousJobs"); } set { WriteInt("MaximumSimultaneousAsynchronousJobs", value); } }
		public int WorkflowTimeout { get { return ReadInt("WorkflowTimeout"); } set { WriteInt("WorkflowTimeout", value); } }
		public int EventManagerBatchSize { get { return ReadInt("EventManagerBatchSize"); } set { WriteInt("EventManagerBatchSize", value); } }
		public int EventManagerPollInterval { get { return ReadInt("EventManagerPollInterval"); } set { WriteInt("EventManagerPollInterval", value); } }
		public int EventManagerThreadCount { get { return ReadInt("EventManagerThreadCount"); } set { WriteInt("EventManagerThreadCount", value); } }
		public int AlertGeneratorBatchSize { get { return ReadInt("AlertGeneratorBatchSize"); } set { WriteInt("AlertGeneratorBatchSize", value); } }
		public int AlertGeneratorPollInterval { get { return ReadInt("AlertGeneratorPollInterval"); } set { WriteInt("AlertGeneratorPollInterval", value); } }
		public int AlertGeneratorThreadCount { get { return ReadInt("AlertGeneratorThreadCount"); } set { WriteInt("AlertGeneratorThreadCount", value); } }
		#endregion

		#region Switches
		public bool ActivateCallerId { get { return ReadBool("ActivateCallerId"); } set { WriteBool("ActivateCallerId", value); } }
		public bool CaseSensitiveAuthentication { get { return ReadBool("CaseSensitiveAuthentication"); } set { WriteBool("CaseSensitiveAuthentication", value); } }
		public bool CaseSensitiveRoleEvaluation { get { return ReadBool("CaseSensitiveRoleEvaluation"); } set { WriteBool("CaseSensitiveRoleEvaluation", value); } }
		public bool FireWhenChangedOnSubmit { get { return ReadBool("FireWhenChangedOnSubmit"); } set { WriteBool("FireWhenChangedOnSubmit", value); } }
		public bool StaticRoleResolution { get { return ReadBool("StaticRoleResolution"); } set { WriteBool("StaticRoleResolution", value); } }
		public bool AllowGuestUserToRaiseFlag { get { return ReadBool("AllowGuestUserToRaiseFlag"); } set { WriteBool("AllowGuestUserToRaiseFlag", value); } }
		public bool LogEventLogEntriesToFile { get { return ReadBool("LogEventLogEntriesToFile"); } set { WriteBool("LogEventLogEntriesToFile", value); } }
		public bool PrecompileJScriptNet { get { return ReadBool("PrecompileJScriptNet"); } set { WriteBool("PrecompileJScriptNet", value); } }
		public bool EventManagerEnabled { get { return ReadBool("EventManagerEnabled"); } set { WriteBool("EventManagerEnabled", value); } }
		public bool AlertGeneratorEnabled { get { return ReadBool("AlertGeneratorEnabled"); } set { WriteBool("AlertGeneratorEnabled", value); } }
		#endregion

		#region Text
		public string EngineName { get { return ReadString("EngineName"); } set { WriteString("EngineName", value); } }
		public string BaseUrl { get { return ReadString("BaseUrl"); } set { WriteString("BaseUrl", value); } }
		public string LogFile { get { return ReadString("LogFile"); } set { WriteString("LogFile", value); } }
		public string EmailConnectionString { get { return ReadString("EmailConnectionString"); } set { WriteString("EmailConnectionString", value); } }
		#endregion
	}
}
