/*
 * A command-line entry point that picks its work by argument count: one path yields exit code 0 or
 * 1 for whether the file opens, a path and output folder go to AsposeHelper, and three
 * "--key=value" arguments can request a page count returned as the exit code.
 */
using System;

namespace TsDocument
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 1)
            {
               
                return;
            }
            //Just a Path
            if (args.Length == 1)
            {
                // Environment.Exit ends the process here, so later branches never run for a single
                // argument.
                Environment.Exit(CanFileBeOpened(args[0]) ? 0 : 1);
            }
            //Path and out Folder
            if (args.Length == 2)
            {
                string filePath = args[0];
                string outDir = args[1];
                var asposeHelper = new AsposeHelper(filePath, outDir);
                asposeHelper.IsOpenFile();
            }
            //Path and --PageCount=
            if (args.Length == 3)
            {
                // Position is ignored here; the values come only from arguments shaped
                // "--key=value".
                var parsedArgs = ParseArguments(args);
                //pagecount path
                parsedArgs.TryGetValue("option", out string option);
                parsedArgs.TryGetValue("passwordEntry", out string passwordEntry);
                parsedArgs.TryGetValue("filePath", out string filePath);
                // Any other option value falls through, and Main returns normally with exit code
                // 0.
                if (option == "--pagecount")
                {
                    // An unparsable entry leaves 0; for example "--passwordEntry=5" passes 5000.
                    Int32.TryParse(passwordEntry, out int passwordEntryINT); 
                    var asposeHelper = new AsposeHelper(filePath);
                    Environment.Exit(asposeHelper.PageCount(passwordEntryINT * 1000));
                }
                   
            }
        }
        private static bool CanFileBeOpened(string filePath)
        {
            try
            {
                var asposeHelper = new AsposeHelper(filePath);
                return asposeHelper.IsOpenFileInPageCount();
            }
            catch{
                return false;  
            }
        }

        private static System.Collections.Generic.Dictionary<string, string> ParseArguments(string[] args)
        {
            var result = new System.Collections.Generic.Dictionary<string, string>();

            foreach (string arg in args)
            {
                if (arg.StartsWith("--") && arg.Contains("="))
                {
                    string[] parts = arg.Substring(2).Split('=');
                    // A value containing '=' splits into more parts and is dropped; a repeated key
                    // keeps its last value.
                    if (parts.Length == 2)
                    {
                        result[parts[0]] = parts[1];
                    }
                }
            }

            return result;
        }
    }
}
