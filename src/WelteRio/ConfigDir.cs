/*
 * Works out once, when the type is first used, the directory that holds the running assembly, and
 * returns that cached path to callers.
 */
using System;
using System.Reflection;
using System.IO;

namespace WelteRio
{
    public static class ConfigDir
    {
        static private string applicationData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
        //addin路径    
        private static string currentPath = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;

        public static string GetCurrentDir()
        {
            return currentPath;
        }
    }
}
