using System.Runtime.InteropServices;

// The source-control client and its info lists: {data, word, count}; opened files are 48 bytes.
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct aCSCMClient { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct GESSCMChangesInfo { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct GESSCMOpenedInfo { }
[StructLayout(LayoutKind.Sequential, Size = 48)] public struct GESSCMFileOpenInfo { }
