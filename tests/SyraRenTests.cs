/*
 * Runs SyraRen.SyraRen against fixtures from ConfigurationWriter. The tests read a zipped .QCC or
 * plain .QAP configuration into group, department, PLU and tax lists, write edited records back
 * through the synchronise lists, and check the error codes for bad input. xUnit makes a new
 * instance for each test, so each test gets its own temporary folder, which Dispose removes.
 * Reading an archive is expected to leave no extracted "ext" folder and to add a SHOP.SYN entry.
 * The sync ID kept in that entry survives later reads and must be passed to synchronise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Security.Tests
{
    public class SyraRenTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "SyraRenTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Directory.Delete throws on a missing folder, hence the check.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public void OpenFile_ReadsArchiveAndKeepsItsSyncInformation()
        {
            string qcc = ConfigurationWriter.WriteQCC(folder, "SHOP");
            SyraRen.SyraRen reader = new SyraRen.SyraRen();
            // A new reader is expected to report "No Error" before any call.
            Assert.Equal("No Error", reader.getLastError().Message);

            Assert.True(reader.openFile(qcc));
            Assert.Equal(0, reader.getLastError().ErrorCode);

            SyraRen.SyraRen.QApplicationData application = reader.getApplicationData();
            // The stored scancode byte 4 is expected back as a length of 8 digits.
            Assert.Equal(new[] { 2, 3, 2, 2, 8, 2, 2 }, new[] { application.decimalSignCounter, application.numberOfGroups, application.numberOfDepartments, application.numberOfPlu, application.scancodeLength, application.numberOfPriceLevel, application.numberOfTaxes });

            // The empty second group is left out, and IDs are record positions counted from 1, so
            // the third record is 3.
            Assert.Equal(new[] { "1 Drinks", "3 Food" }, reader.getGroupList().Select(g => g.idNumber + " " + g.caption));

            // Single also checks that the empty second department is left out.
            SyraRen.SyraRen.QDepartmentData department = Assert.Single(reader.getDepartmentList());
            Assert.Equal("Beer", department.caption);
            Assert.Equal(1, department.groupLink);
            Assert.Equal(3, department.groupLink_2);
            // The mask 0x05 is expected as taxes 1 and 3.
            Assert.Equal(new List<int> { 1, 3 }, department.taxLinkList);

            SyraRen.SyraRen.QPLUData plu = Assert.Single(reader.getPLUList());
            // The scancode is shown with as many digits as the scancode length, 8 here.
            Assert.Equal("00001234", plu.scancode);
            Assert.Equal("Pils", plu.caption);
            Assert.Equal("Pils 0.5", plu.caption_2);
            Assert.Equal(new[] { 1, 2, 3 }, new[] { plu.departmentLink, plu.departmentLink_2, plu.groupLink });
            // The third price was never set and is expected as 0.
            Assert.Equal(new[] { 2.5, 1.99, 0.0 }, plu.price.Take(3));
            Assert.Equal(1.2, plu.cost_price);
            // The flag 0x82 gives a negative sign and two decimals: 1234 becomes -12.34.
            Assert.Equal(-12.34, plu.inventory);
            Assert.Equal(5.5, plu.min_inventory);
            Assert.Equal(new List<int> { 2 }, plu.taxLinkList);

            Assert.Equal(new[] { "VAT 19", "Reduced 7" }, reader.getTaxList().Select(t => t.caption + " " + t.rate));

            Assert.False(Directory.Exists(Path.Combine(folder, "ext")));
            // The archive is expected to contain a SHOP.SYN entry, named after the configuration.
            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(qcc))
                Assert.True(zip.ContainsEntry("SHOP.SYN"));

            SyraRen.SyncInformation first = reader.getSychroniseInformation();
            Assert.NotEmpty(first.idHash);
            // The pause lets DateTime.Now move on, so the later read time is strictly greater. The
            // unchanged ID shows that the second read loads the saved sync information instead of
            // generating a new ID.
            Thread.Sleep(20);
            Assert.True(reader.openFile(qcc));
            SyraRen.SyncInformation second = reader.getSychroniseInformation();
            Assert.Equal(first.idHash, second.idHash);
            Assert.True(second.lastReadTime > first.lastReadTime);
        }

        [Fact]
        public void OpenFile_ReadsApplicationFileWithoutScancodes()
        {
            // Scancode length 0 is used here.
            string qap = ConfigurationWriter.WriteQAP(folder, "SHOP", 0);
            SyraRen.SyraRen reader = new SyraRen.SyraRen();

            Assert.True(reader.openFile(qap));

            // Without scancodes, PLUs are keyed by record number, and the PLU with no active
            // scancode is now listed too.
            Assert.Equal(new[] { "1 Pils", "2 No scancode" }, reader.getPLUList().Select(p => p.scancode + " " + p.caption));
            Assert.Equal(2, reader.getTaxList().Count);
        }

        [Fact]
        public void SynchroniseConfiguration_WritesChangedValuesIntoArchive()
        {
            string qcc = ConfigurationWriter.WriteQCC(folder, "SHOP");
            SyraRen.SyraRen reader = new SyraRen.SyraRen();
            Assert.True(reader.openFile(qcc));
            // Synchronising needs this ID; the last test shows that a wrong one is refused with
            // code 23.
            string syncID = reader.getSychroniseInformation().idHash;

            // Index 1 is "Food", record 3, since the empty group is not listed.
            SyraRen.SyraRen.QGroupData group = reader.getGroupList()[1];
            group.caption = "Bakery";
            SyraRen.SyraRen.QDepartmentData department = reader.getDepartmentList()[0];
            department.caption = "Wine";
            department.groupLink = 3;
            department.taxLinkList = new List<int> { 2 };
            SyraRen.SyraRen.QPLUData plu = reader.getPLUList()[0];
            plu.caption = "Lager";
            plu.departmentLink_2 = 1;
            // These values are not exact in binary (0.29 * 100 is 28.999999999999996 as a double),
            // so reading them back exactly needs rounding, not truncation.
            plu.price[0] = 0.29;
            plu.cost_price = 4.35;
            plu.inventory = 3.05;
            // 1.205 has more decimals than the 5.5 that was stored, and it is still expected back
            // unchanged.
            plu.min_inventory = 1.205;
            plu.taxLinkList = new List<int> { 1, 2 };
            SyraRen.SyraRen.QTaxData tax = reader.getTaxList()[0];
            tax.rate = 19.99;

            // Only records placed in the lists after clearing are written back.
            reader.clearSynchroniseLists();
            reader.setSyncGroupList(new List<SyraRen.SyraRen.QGroupData> { group });
            reader.setSyncDepartmentList(new List<SyraRen.SyraRen.QDepartmentData> { department });
            reader.setSyncPLUList(new List<SyraRen.SyraRen.QPLUData> { plu });
            reader.setSyncTaxList(new List<SyraRen.SyraRen.QTaxData> { tax });
            Assert.True(reader.synchroniseConfiguration(qcc, SyraRen.SyraRen.SyncData.ALL, syncID));
            Assert.False(Directory.Exists(Path.Combine(folder, "ext")));

            Assert.True(reader.openFile(qcc));
            Assert.Equal("Bakery", reader.getGroupList()[1].caption);
            SyraRen.SyraRen.QDepartmentData departmentRead = reader.getDepartmentList()[0];
            Assert.Equal("Wine 3", departmentRead.caption + " " + departmentRead.groupLink);
            Assert.Equal(new List<int> { 2 }, departmentRead.taxLinkList);
            SyraRen.SyraRen.QPLUData pluRead = reader.getPLUList()[0];
            Assert.Equal("Lager", pluRead.caption);
            Assert.Equal(1, pluRead.departmentLink_2);
            // The second price was not edited and keeps its 1.99.
            Assert.Equal(new[] { 0.29, 1.99 }, pluRead.price.Take(2));
            Assert.Equal(4.35, pluRead.cost_price);
            Assert.Equal(3.05, pluRead.inventory);
            Assert.Equal(1.205, pluRead.min_inventory);
            Assert.Equal(new List<int> { 1, 2 }, pluRead.taxLinkList);
            Assert.Equal(19.99, reader.getTaxList()[0].rate);
            SyraRen.SyncInformation syncInformation = reader.getSychroniseInformation();
            Assert.Equal(syncID, syncInformation.idHash);
            // A successful synchronise is expected to set the sync time, which starts at
            // DateTime.MinValue.
            Assert.True(syncInformation.lastSyncTime > DateTime.MinValue);
        }

        [Fact]
        public void OpenFile_ReportsWrongExtensionMissingFileAndLock()
        {
            SyraRen.SyraRen reader = new SyraRen.SyraRen();
            string qcc = ConfigurationWriter.WriteQCC(folder, "SHOP");
            string text = Path.Combine(folder, "SHOP.txt");
            File.WriteAllText(text, "no configuration");

            Assert.False(reader.openFile(text));
            // Code 2 is expected for an extension that is neither .QCC nor .QAP, and code 1 for a
            // missing file.
            Assert.Equal(2, reader.getLastError().ErrorCode);

            Assert.False(reader.openFile(Path.Combine(folder, "MISSING.QCC")));
            Assert.Equal(1, reader.getLastError().ErrorCode);

            // A ".lock" file beside the archive must block opening. The error is compared with
            // entry 11 of the full error list.
            File.WriteAllText(qcc + ".lock", "");
            Assert.False(reader.openFile(qcc));
            Assert.Equal(reader.getAllPossibleErrors()[11], reader.getLastError());
        }

        [Fact]
        public void SynchroniseConfiguration_RefusesEmptyListWrongIDAndUnreadableRecord()
        {
            string qcc = ConfigurationWriter.WriteQCC(folder, "SHOP");
            SyraRen.SyraRen reader = new SyraRen.SyraRen();
            Assert.True(reader.openFile(qcc));
            reader.clearSynchroniseLists();

            // With every list cleared, nothing is left to write, and code 16 is expected.
            Assert.False(reader.synchroniseConfiguration(qcc, SyraRen.SyraRen.SyncData.GROUP, reader.getSychroniseInformation().idHash));
            Assert.Equal(16, reader.getLastError().ErrorCode);

            SyraRen.SyraRen.QGroupData group = reader.getGroupList()[0];
            group.caption = "Changed";
            reader.setSyncGroupList(new List<SyraRen.SyraRen.QGroupData> { group });
            // A wrong ID is expected to give code 23, and the reopened archive still has "Drinks".
            Assert.False(reader.synchroniseConfiguration(qcc, SyraRen.SyraRen.SyncData.GROUP, "wrong"));
            Assert.Equal(23, reader.getLastError().ErrorCode);

            Assert.True(reader.openFile(qcc));
            Assert.Equal("Drinks", reader.getGroupList()[0].caption);
            // A separate plain .QAP in its own subfolder, without scancodes.
            string qap = ConfigurationWriter.WriteQAP(Path.Combine(folder, "plain"), "SHOP", 0);
            using (FileStream plus = new FileStream(Path.ChangeExtension(qap, ".Q04"), FileMode.Open))
            {
                // Offset 194 + 168 is the inventory field of the second PLU record.
                plus.Position = 194 + 168;
                plus.Write(Enumerable.Repeat((byte)0xFF, 8).ToArray(), 0, 8); // inventory of PLU 2 is no BCD number
            }
            SyraRen.SyraRen.QPLUData plu = new SyraRen.SyraRen.QPLUData();
            // Without scancodes, the scancode "2" addresses PLU record 2, the one made unreadable
            // above.
            plu.scancode = "2";
            plu.caption = "Changed";
            reader.setSyncPLUList(new List<SyraRen.SyraRen.QPLUData> { plu });
            // Code 24 is expected because the target record cannot be read.
            Assert.False(reader.synchroniseConfiguration(qap, SyraRen.SyraRen.SyncData.PLU, string.Empty));
            Assert.Equal(24, reader.getLastError().ErrorCode);
        }
    }
}
