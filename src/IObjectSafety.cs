/*
 * Declares the COM IObjectSafety interface under its standard interface ID, so a class can tell a
 * hosting browser which safety options it supports. PreserveSig hands back the HRESULT as the int
 * result rather than raising exceptions. A parameterless delegate type is declared alongside it.
 */
using System;
using System.Runtime.InteropServices; 
using System.Runtime.CompilerServices;

namespace alteLio
{
    /// <summary> 
    /// Object Safety interface 
    /// </summary> 
    [
        ComImport(),
        Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064"),
        InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)
    ]

    public interface IObjectSafety
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetInterfaceSafetyOptions(
            ref Guid riid,
            [MarshalAs(UnmanagedType.U4)] ref int pdwSupportedOptions,
            [MarshalAs(UnmanagedType.U4)] ref int pdwEnabledOptions);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetInterfaceSafetyOptions(
                ref Guid riid,
                [MarshalAs(UnmanagedType.U4)] int dwOptionSetMask,
                [MarshalAs(UnmanagedType.U4)] int dwEnabledOptions);
    };

    public delegate void deleDoSomething();
}
