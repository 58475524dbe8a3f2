using SRDebugger;
using SRF;
using SRF.Service;
using UnityEngine;
using System;
using SRDebugger.Services;

/// <summary>
/// Exposes the root DEBUG instance and static functions for configurating the debug menu.
/// </summary>
public static class SRDebug
{
    /// <summary>
    /// Gets the SRDebugger version in use.
    /// </summary>
    public const string Version = "1.1.1";

    /// <summary>
    /// Gets the primary debug menu implementation. For register options etc.
    /// </summary>
    public static IDebugService Instance
    {
        get { return SRServiceManager.GetService<IDebugService>(); }
    }

    public static void Init()
    {
        // A console service is built only when none is registered yet, so repeated Init calls skip
        // it.
        if(!SRServiceManager.HasService<IConsoleService>())
            new SRDebugger.Services.Implementation.StandardConsoleService();

        // Called for its effect; the returned service is discarded.
        SRServiceManager.GetService<IDebugService>();
    }
}
