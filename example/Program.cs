/*
 * Runs one of four commands chosen by the first argument, and each command is accepted only with
 * its exact argument count. Anything else prints the usage text and exits with code 2. Each
 * command builds a SyraRen or BriteDor object, calls it, prints the outcome and returns 0 on
 * success or 1 on failure. SyraRen failures are reported through that instance's last error.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;

namespace Example
{
    class Program
    {
        static int Main(string[] args)
        {
            // With no arguments the command is empty and matches no branch, so the program falls
            // through to the usage text instead of indexing past the array.
            string command = args.Length > 0 ? args[0] : string.Empty;
            if (command == "open" && args.Length == 2)
                return open(args[1]);
            if (command == "group" && args.Length == 5)
                return group(args[1], args[2], Int32.Parse(args[3]), args[4]);
            if (command == "order" && args.Length == 5)
                return order(args[1], args[2], args[3], args[4]);
            if (command == "flag" && args.Length == 3)
            {
                // The flag bitmap that getFlag returns for the given name is written as a PNG to
                // the second path.
                new BriteDor.Flags().getFlag(args[1]).Save(args[2], ImageFormat.Png);
                Console.WriteLine("Saved " + args[2]);
                return 0;
            }
            Console.WriteLine("Usage: Example.exe open <file.QCC|file.QAP>");
            Console.WriteLine("       Example.exe group <file.QCC> <syncID> <number> <caption>");
            Console.WriteLine("       Example.exe order <folder> <publicKey.xml> <name> <email>");
            Console.WriteLine("       Example.exe flag <TLD or country> <file.png>");
            return 2;
        }

        static int open(string file)
        {
            SyraRen.SyraRen configuration = new SyraRen.SyraRen();
            if (!configuration.openFile(file))
                return printError(configuration);

            SyraRen.SyraRen.QApplicationData application = configuration.getApplicationData();
            Console.WriteLine("Decimals {0}, price levels {1}, scancode length {2}", application.decimalSignCounter, application.numberOfPriceLevel, application.scancodeLength);
            foreach (SyraRen.SyraRen.QGroupData group in configuration.getGroupList())
                Console.WriteLine("Group {0}: {1}", group.idNumber, group.caption);
            foreach (SyraRen.SyraRen.QDepartmentData department in configuration.getDepartmentList())
                Console.WriteLine("Department {0}: {1} (group {2}, taxes {3})", department.idNumber, department.caption, department.groupLink, string.Join(",", department.taxLinkList));
            // Only the first price level, price[0], is printed for each PLU.
            foreach (SyraRen.SyraRen.QPLUData plu in configuration.getPLUList())
                Console.WriteLine("PLU {0}: {1} price {2} cost {3} inventory {4} (department {5}, taxes {6})", plu.scancode, plu.caption, plu.price[0], plu.cost_price, plu.inventory, plu.departmentLink, string.Join(",", plu.taxLinkList));
            foreach (SyraRen.SyraRen.QTaxData tax in configuration.getTaxList())
                Console.WriteLine("Tax {0}: {1} {2} %", tax.idNumber, tax.caption, tax.rate);
            Console.WriteLine("Sync ID: " + configuration.getSychroniseInformation().idHash);
            return 0;
        }

        static int group(string file, string syncID, int number, string caption)
        {
            SyraRen.SyraRen configuration = new SyraRen.SyraRen();
            SyraRen.SyraRen.QGroupData group = new SyraRen.SyraRen.QGroupData();
            group.idNumber = number;
            group.caption = caption;
            // The one-element group list must be set before synchroniseConfiguration, which then
            // gets the GROUP selector and the sync ID for the target file.
            configuration.setSyncGroupList(new List<SyraRen.SyraRen.QGroupData> { group });
            if (!configuration.synchroniseConfiguration(file, SyraRen.SyraRen.SyncData.GROUP, syncID))
                return printError(configuration);
            Console.WriteLine("Group {0} is now \"{1}\"", number, caption);
            return 0;
        }

        static int order(string folder, string publicKeyFile, string name, string email)
        {
            // Only name and email come from the command line; every other constructor argument is
            // a fixed value.
            BriteDor.OderFile orderFile = new BriteDor.OderFile(name, email, "", "", "", "", "", "", "", "", "", "Example", "1.0", "EXAMPLE000000001");
            // The public key is passed as an open read stream together with this assembly; on
            // failure this returns 1 without printing any message.
            if (!orderFile.saveOrderFile(folder, File.OpenRead(publicKeyFile), typeof(Program).Assembly))
                return 1;
            Console.WriteLine("Consumer ID: " + orderFile.ConsumterID);
            return 0;
        }

        static int printError(SyraRen.SyraRen configuration)
        {
            // The error is read from the same instance whose call just failed.
            SyraRen.SyraRen.ErrorMessage error = configuration.getLastError();
            Console.WriteLine("Error {0}: {1}", error.ErrorCode, error.Message);
            return 1;
        }
    }
}
