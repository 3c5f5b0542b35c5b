using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace InstallHelper {
	class Program {
		static void Main(string[] args) {
			Console.WriteLine("InstallHelper started");

			try {
                if (args.Length <= 0) {
                    ShowMissingParametersError();
                    return;
                }

                string arg1 = args[0].ToLower().Trim();
                Console.WriteLine(arg1);
                switch (arg1) {
                    case "/grantfullaccess":
                        GrantDirectoryFullAccess(args);
                        break;
                    case "/grantfullaccessdatameasurecommonappdata":
                        GrantDirectoryFullAccess(GetExactDataMeasureCommonAppDataDir());
                        break;
                    default:
                        ShowError(string.Format("The Parameter '{0}' is not a recognized parameter.", arg1));
                        break;
                }
			}
			catch (Exception ex) {
				ShowError(ex.Message);
			}
			Console.WriteLine("InstallHelper finished");
		}

        private static string GetExactDataMeasureCommonAppDataDir() {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"AlraLio\eXact DataMeasure");
        }

        private static void ShowMissingParametersError() {
            Console.WriteLine("InstallHelper Error.  You must specify at least one Action Parameter");
            Console.WriteLine("Supported Action Parameters:");
            Console.WriteLine("\t/grantfullaccess");
            Console.WriteLine("\t/grantfullaccessDataMeasureCommonAppData");
            Console.WriteLine("Press Enter to Continue...");
            Console.ReadLine();
        }

        private static void ShowError(string msg) {
            Console.WriteLine("InstallHelper Error: {0}", msg);
            Console.WriteLine("Press Enter to continue...");
            Console.ReadLine();
        }

        private static void GrantDirectoryFullAccess(IList<string> args) {
            if (args.Count > 1) {
                GrantDirectoryFullAccess(args[1]);
            } else {
                ShowError("GrantAccess option must be in format:  '/grantfullaccess {path}'");
            }
        }

		private static void GrantDirectoryFullAccess(string path) {
			try {
				AccessControl accessControl = new AccessControl();
                accessControl.GrantDirectoryFullAccess(path);
			}
			catch (Exception ex) {
                ShowError(String.Format("Error granting full permissions to directory: {0}:  ", path) + ex.Message);
			}

		}
	}
}
