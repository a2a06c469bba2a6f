/*
 * Managed copy of the Win32 MEMORYSTATUSEX structure, laid out sequentially so its fields keep the
 * native order.
 */
using System.Runtime.InteropServices;

namespace FreeFlow.WinFormsControls.HelperClasses
{
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
	internal class MEMORYSTATUSEX
	{
		public uint dwLength;
		public uint dwMemoryLoad;
		public ulong ullTotalPhys;
		public ulong ullAvailPhys;
		public ulong ullTotalPageFile;
		public ulong ullAvailPageFile;
		public ulong ullTotalVirtual;
		public ulong ullAvailVirtual;
		public ulong ullAvailExtendedVirtual;
		public MEMORYSTATUSEX() 
		{
			// The native call reads dwLength to learn the structure's size, so it is set on
			// construction.
			dwLength = (uint)Marshal.SizeOf(typeof(MEMORYSTATUSEX));
		}
	}
}
