/*
 * Three native settings arrays, global, connections and personal, each given as a pointer followed
 * by its count.
 */
using System;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SettingsWrapper
    {
        public IntPtr Global;
        public int CountOfGlobal;
        public IntPtr Connections;
        public int CountOfconnections;
        public IntPtr Personal;
        public int CountOfpersonal;
    }
}
