/*
 * Adds and removes extra COM registry entries for a type: registering creates a Programmable
 * subkey under the type's CLSID key and points the InprocServer32 default value at mscoree.dll in
 * the system directory, while unregistering deletes only the Programmable subkey.
 */
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;

namespace PriroTra
{
    public abstract class RegCom
    {
        [ComRegisterFunction]
        public static void RegisterFunction(Type type)
        {
            using (RegistryKey regKey = Registry.ClassesRoot.CreateSubKey(GetSubKeyName(type, "Programmable")))
            using (RegistryKey inprocKey = Registry.ClassesRoot.OpenSubKey(GetSubKeyName(type, "InprocServer32"), true))
            {
                inprocKey.SetValue("", System.Environment.SystemDirectory + @"\mscoree.dll", RegistryValueKind.String);
            }
        }

        [ComUnregisterFunction]
        public static void UnregisterFunction(Type type)
        {
            Registry.ClassesRoot.DeleteSubKey(GetSubKeyName(type, "Programmable"), false);
        }

        private static string GetSubKeyName(Type type, string subKeyName)
        {
            // The doubled braces print literal braces, so the result looks like CLSID\{GUID IN
            // UPPER CASE}\Programmable.
            return string.Format(@"CLSID\{{{0}}}\{1}", type.GUID.ToString().ToUpper(), subKeyName);
        }
    }
}
