using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using QuataLia.PackageCore;
using Xunit;

namespace QuataLia.Tests
{
    public class PackageTests : IDisposable
    {
        private readonly string m_Folder;

        public PackageTests()
        {
            m_Folder = Path.Combine(Path.GetTempPath(), "quatalia-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(m_Folder);
        }

        public void Dispose()
        {
            Directory.Delete(m_Folder, true);
        }

        internal static BackgroundWorker Worker()
        {
            return new BackgroundWorker { WorkerReportsProgress = true };
        }

        private string MakeFile(string name, int size)
        {
            string path = m_Folder + name;
            byte[] data = new byte[size];
            new Random(size).NextBytes(data);
            File.WriteAllBytes(path, data);
            return path;
        }

        internal static DataTable AddTable(DataSet set, string name)
        {
            DataTable table = set.Tables.Add(name);
            table.Columns.Add("sequenceNumber", typeof(string));
            table.Columns.Add("imageFile", typeof(string));
            table.Columns.Add("imageFileFull", typeof(string));
            table.Columns.Add("intervalTime", typeof(string));
            table.Columns.Add("intervalValue", typeof(int));
            table.Columns.Add("transferMode", typeof(int));
            return table;
        }

        internal static void AddRow(DataTable table, string path, string time, int mode)
        {
            DataRow row = table.NewRow();
            row["sequenceNumber"] = table.Rows.Count + 1;
            row["imageFile"] = PackageCore.Utilities.GetFileName(path);
            row["imageFileFull"] = path;
            row["intervalTime"] = time;
            row["transferMode"] = mode;
            table.Rows.Add(row);
        }

        [Fact]
        public void PlayListPackageIsReadBackByExtractPackage()
        {
            string video = MakeFile("clip.mp4", 5000);
            string image = MakeFile("photo.jpg", 300);

            ScheduleItem first = new ScheduleItem("2026-03-01", "2026-03-31", "08:30", "18:00");
            first.ScreenMode = "100";
            first.ScreenScale = "1";
            first.Zones = "1";
            ScheduleItem second = new ScheduleItem("2026-04-01", "2026-04-02", "", "");
            second.ScreenMode = "201";
            second.ScreenScale = "2";
            second.Zones = "4";
            second.ScrollingText.Enabled = true;
            second.ScrollingText.TextString = "Sale today";
            second.ScrollingText.FontSize = 20;
            second.ScrollingText.Speed = 3;
            second.ScrollingText.ForeColor = Color.Red;
            second.ScrollingText.BackColor = Color.White;

            DataSet media = new DataSet();
            AddRow(AddTable(media, first.Id + "_vidGridControl"), video, "00:01:05", 0);
            AddRow(AddTable(media, second.Id + "_vidGridControl"), image, "00:00:10", 7);
            AddRow(AddTable(media, second.Id + "_img1GridControl"), image, "00:00:20", 3);

            string gpl = m_Folder + "list.gpl";
            CompressAdPlayListPackage2 compress = new CompressAdPlayListPackage2(
                gpl, new List<ScheduleItem> { first, second }, media);
            Assert.True(compress.DoCompress(Worker(), new DoWorkEventArgs(null)));
            Assert.Equal(PackageType.GPL, PackageCore.Utilities.ValidatePackage(gpl));

            string output = m_Folder + "out/";
            ExtractPackage extract = new ExtractPackage();
            Assert.Equal(6 + 3, extract.GetMaxProgressValue(gpl));
            Assert.True(extract.DoExtract(Worker(), new DoWorkEventArgs(gpl + "|" + output)));

            XmlDocument sch = new XmlDocument();
            sch.Load(output + "PlayList.SCH");
            XmlNodeList programmes = sch.SelectNodes("/Schedule/Programme");
            Assert.Equal(2, programmes.Count);
            Assert.Equal("2026-03-01", programmes[0].SelectSingleNode("Dates/Date/StartDate").InnerText);
            Assert.Equal("2026-03-31", programmes[0].SelectSingleNode("Dates/Date/EndDate").InnerText);
            Assert.Equal("08 : 30", programmes[0].SelectSingleNode("Dates/Date/StartTime").InnerText);
            Assert.Equal("18 : 00", programmes[0].SelectSingleNode("Dates/Date/EndTime").InnerText);
            Assert.Equal("", programmes[1].SelectSingleNode("Dates/Date/StartTime").InnerText);
            Assert.Equal(first.Id, programmes[0].Attributes["fid"].Value);

            XmlDocument pls1 = new XmlDocument();
            pls1.Load(output + programmes[0].SelectSingleNode("Signature").InnerText + ".pls");
            XmlNode screen = pls1.SelectSingleNode("/SignwayPoster/Programme/ScreenType");
            Assert.Equal("100", screen.Attributes["smode"].Value);
            XmlNode resource = pls1.SelectSingleNode("/SignwayPoster/Programme/AreaList[@name='Video']/Resource");
            Assert.Equal("clip.mp4", resource.Attributes["name"].Value);
            Assert.Equal("00:01:05", resource.Attributes["duration"].Value);
            Assert.Equal(MediaEncrypt.encrypt(video), resource.Attributes["signature"].Value);
            Assert.Equal(m_Folder.TrimEnd('/'), resource.SelectSingleNode("URL").InnerText);

            XmlDocument pls2 = new XmlDocument();
            pls2.Load(output + programmes[1].Attributes["name"].Value);
            screen = pls2.SelectSingleNode("/SignwayPoster/Programme/ScreenType");
            Assert.Equal("201", screen.Attributes["smode"].Value);
            Assert.Equal("2", screen.Attributes["apsect"].Value);
            Assert.Equal("4", screen.Attributes["zones"].Value);
            resource = pls2.SelectSingleNode("/SignwayPoster/Programme/AreaList[@name='Image1']/Resource");
            Assert.Equal("photo.jpg", resource.Attributes["name"].Value);
            Assert.Equal("3", resource.Attributes["transmode"].Value);
            XmlNode text = pls2.SelectSingleNode("/SignwayPoster/Programme/AreaList[@name='scrolltext']").FirstChild.ChildNodes[0];
            Assert.Equal("Sale today", text.InnerText);
            Assert.Equal("20", text.Attributes["size"].Value);
            Assert.Equal("3", text.Attributes["speed"].Value);
            Assert.Equal(Color.Red.ToArgb(), ColorTranslator.FromHtml(text.Attributes["color"].Value).ToArgb());
        }

        [Fact]
        public void ExtractRefusesWhatIsNotAPackage()
        {
            string notPackage = MakeFile("plain.gpl", 400);
            Assert.False(new ExtractPackage().DoExtract(Worker(), new DoWorkEventArgs(notPackage + "|" + m_Folder + "x/")));
            Assert.False(new ExtractPackage().DoExtract(Worker(), new DoWorkEventArgs(m_Folder + "missing.gpl|" + m_Folder)));
            Assert.Equal(PackageType.Unknown, PackageCore.Utilities.ValidatePackage(notPackage));
        }

        [Fact]
        public void SystemConfigRoundTrip()
        {
            string xml = m_Folder + "iSysPara.xml";
            string settings = "<?xml version=\"1.0\"?><SysPara><Volume>12</Volume><Lang>en</Lang></SysPara>";
            File.WriteAllText(xml, settings, new UTF8Encoding(false));
            string cfg = m_Folder + "ADPSysSet.CFG";
            MediaCard card = new MediaCard(new List<ScheduleItem>(), false);
            Assert.True(card.SaveSystemConfig(xml, cfg));
            Assert.Equal(PackageType.CFG, PackageCore.Utilities.ValidatePackage(cfg));
            Assert.DoesNotContain("Volume", File.ReadAllText(cfg));

            string loaded = Application.StartupPath + "\\buffer\\iSysPara.xml";
            File.Delete(loaded);
            Assert.True(card.LoadSystemConfig(cfg));
            Assert.Equal(settings, File.ReadAllText(loaded));
            Assert.False(card.LoadSystemConfig(m_Folder + "none.CFG"));
        }

        [Fact]
        public void GetNewGplWritesAValidPackage()
        {
            List<string> files = new List<string> { MakeFile("a.cfg", 10), MakeFile("b.txt", 1025) };
            string gpl = m_Folder + "new.gpl";
            new AdPlayListCard3().GetNewGpl(gpl, files);
            Assert.Equal(PackageType.GPL, PackageCore.Utilities.ValidatePackage(gpl));

            byte[] bytes = File.ReadAllBytes(gpl);
            byte[] head = new byte[FileHeader.SIZE];
            Array.Copy(bytes, head, head.Length);
            FileHeader header = FileHeader.FromByteArray(head);
            Assert.NotNull(header);
            Assert.Equal(2, header.FileCount);
            Assert.Equal((uint)bytes.Length, header.FileSize);
            // header, two table entries, "a.cfg\0b.txt\0" padded to 4
            Assert.Equal((uint)(FileHeader.SIZE + 2 * 32 + 12), header.DataOffset);
            Assert.NotEqual("00000000000000000000000000000000", PackageCore.Utilities.GetPackageSignature(gpl));

            Assert.Null(FileHeader.FromByteArray(new byte[FileHeader.SIZE]));
            Assert.Null(FileHeader.FromByteArray(new byte[10]));
            head[44] = 0xFF; // a data offset past the end of the file
            Assert.Null(FileHeader.FromByteArray(head));
        }

        [Fact]
        public void AdpKeyDependsOnTheKey()
        {
            string gpl = m_Folder + "key.gpl";
            new AdPlayListCard3().GetNewGpl(gpl, new List<string> { MakeFile("c.txt", 50) });
            AdpKey.CreateKey(gpl, m_Folder + "k1.bin", "12345678");
            AdpKey.CreateKey(gpl, m_Folder + "k2.bin", "87654321");
            AdpKey.CreateKey(gpl, m_Folder + "k3.bin", "12345678");
            byte[] k1 = File.ReadAllBytes(m_Folder + "k1.bin");
            Assert.NotEqual(k1, File.ReadAllBytes(m_Folder + "k2.bin"));
            Assert.Equal(k1, File.ReadAllBytes(m_Folder + "k3.bin"));
            AdpKey.CreateKey(m_Folder + "none.gpl", m_Folder + "k4.bin", "12345678");
            Assert.False(File.Exists(m_Folder + "k4.bin"));
        }

        [Fact]
        public void ScheduleItemFromTextKeepsTheDefaultsForDatesAndTimesItCannotRead()
        {
            ScheduleItem item = new ScheduleItem("2027-xx-01", "2027-06-30", "08:30", "18:00");
            Assert.False(item.IsDateAssigned);
            Assert.Equal(DateTime.Today, item.BeginDateTime.Date);
            Assert.True(item.IsTimeAssigned);
            Assert.Equal(8, item.BeginDateTime.Hour);
        }

        public class Holder
        {
            public SerializableStringDictionary Folders;
            public string After;
        }

        [Fact]
        public void StringDictionaryReadsBackInsideALargerObject()
        {
            Holder holder = new Holder { Folders = new SerializableStringDictionary(), After = "next" };
            holder.Folders.Add("open", "/media/in");
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Holder));
            StringWriter text = new StringWriter();
            serializer.Serialize(text, holder);
            Holder read = (Holder)serializer.Deserialize(new StringReader(text.ToString()));
            Assert.Equal("/media/in", read.Folders["open"]);
            Assert.Equal("next", read.After);
        }

        [Fact]
        public void GetFileNameSplitsBothSeparators()
        {
            Assert.Equal("a.jpg", PackageCore.Utilities.GetFileName(@"C:\media\a.jpg"));
            Assert.Equal("a.jpg", PackageCore.Utilities.GetFileName("/home/u/media/a.jpg"));
        }
    }
}
