using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace StkImExTool.Tests
{
    static class Profile
    {
        public static int[] Read(string file)
        {
            byte[] bytes = File.ReadAllBytes(file);
            return Enumerable.Range(0, bytes.Length / 4).Select(i => BitConverter.ToInt32(bytes, 4 * i)).ToArray();
        }

        /// <summary>
        /// Converts a report of records "hh:mm:ss.fff delay attenuation" at 0.5 ns steps and 2.2 GHz.
        /// </summary>
        public static string Convert(params string[] records)
        {
            string dir = Window.TempDir();
            File.WriteAllLines(Path.Combine(dir, "report.txt"),
                new[] { "Fader data", "------------" }.Concat(records.Select(r => "1 Jan 2026 " + r + " 0")));
            string profile = Path.Combine(dir, "prof000.fad_udyn");
            Assert.Equal(0, new ProfileConv(5e-10, new ProgressBar()).ConvertReport(Path.Combine(dir, "report.txt"), profile, 2.2e9));
            return profile;
        }

        /// <summary>
        /// One field of every entry after the header; 1 is the validity, 4 the phase increment, 5 the
        /// delay increment.
        /// </summary>
        public static int[] Field(int[] profile, int field)
        {
            return profile.Skip(6).Where((value, i) => i % 6 == field).ToArray();
        }
    }

    public class RuleTests
    {
        [Fact]
        public void ConvertReportRefusesAnEmptyNameOrAMissingReport()
        {
            string dir = Window.TempDir();
            ProfileConv conv = new ProfileConv(5e-10, new ProgressBar());
            Assert.Equal(1, conv.ConvertReport("", Path.Combine(dir, "prof000.fad_udyn"), 2.2e9));
            Assert.Equal(1, conv.ConvertReport(Path.Combine(dir, "report.txt"), "", 2.2e9));
            Assert.Equal(1, conv.ConvertReport(Path.Combine(dir, "report.txt"), Path.Combine(dir, "prof000.fad_udyn"), 2.2e9));
            Assert.Empty(Directory.GetFiles(dir));

            // Records too close to give a single fader entry write no profile, which is a failure.
            File.WriteAllLines(Path.Combine(dir, "report.txt"), new[] { "------------",
                "1 Jan 2026 00:00:00.000 1e-5 -100 0", "1 Jan 2026 00:00:00.200 1e-5 -100 0" });
            Assert.Equal(1, conv.ConvertReport(Path.Combine(dir, "report.txt"), Path.Combine(dir, "prof000.fad_udyn"), 2.2e9));
        }

        [Fact]
        public void EntriesAreEmittedForWholeDelayStepsLongGapsAndAttenuationChanges()
        {
            int[] profile = Profile.Read(Profile.Convert(
                "00:00:00.000 1e-5 -100",
                "00:00:00.200 1.00001e-5 -100.05", // 0.2 steps and 0.05 dB: folded into the next
                "00:00:00.400 1.00011e-5 -100.05", // 2.2 steps over 0.4 s: 2 entries of 0.2 s
                "00:00:00.401 1.00073e-5 -100.05", // 12.4 steps over 1 ms: 12 entries, raised to 1e-4 s
                "00:00:01.500 1.00073e-5 -100.05", // more than 1 s
                "00:00:01.600 1.00073e-5 -100.3")); // 0.25 dB
            int[] validity = Profile.Field(profile, 1);
            Assert.Equal(17, profile[5]);
            Assert.Equal(new[] { 200000, 200000 }.Concat(Enumerable.Repeat(100, 12)).Concat(new[] { 1099000, 100000, 1000 }), validity);
            Assert.Equal(Enumerable.Repeat(1, 14).Concat(new[] { 0, 0 }), Profile.Field(profile, 5).Take(16));
            // The rising delay gives -5.5 Hz, which keeps its sign in the Doppler upsampling field.
            Assert.InRange(Profile.Field(profile, 3)[0], -5.5 * Math.Pow(2, 40) / 1e8 - 2, -5.5 * Math.Pow(2, 40) / 1e8 + 2);

            // 2.6 steps twice: the 0.6 step left over from the first change is carried into the second.
            int[] carried = Profile.Read(Profile.Convert(
                "00:00:00.000 1e-5 -100",
                "00:00:00.200 1.00013e-5 -100",
                "00:00:00.400 1.00026e-5 -100"));
            Assert.Equal(5, Profile.Field(carried, 5).Count(step => step == 1));
        }

        [Fact]
        public void EachFortyMicrosecondDelayGroupGetsItsOwnFile()
        {
            // 90000 steps up from 70.00025 µs cross into the third group at the 20000th step.
            string file = Profile.Convert(
                "00:00:00.000 7.000025e-5 -100",
                "00:00:10.000 1.1500045e-4 -100",
                "00:00:12.000 1.1500045e-4 -100");
            int[] first = Profile.Read(file);
            int[] second = Profile.Read(file.Replace("000.fad_udyn", "001.fad_udyn"));
            int[] third = Profile.Read(file.Replace("000.fad_udyn", "002.fad_udyn"));
            // Only the last dummy.
            Assert.Equal(1, first[5]);
            // 19999 entries, then the last dummy.
            Assert.Equal(20000, second[5]);
            // A dummy and 70001 entries, the entry after the gap, then the final entry.
            Assert.Equal(70004, third[5]);
            Assert.Equal(6 + 6 * first[5], first.Length);
            Assert.Equal(6 + 6 * second[5], second.Length);
            Assert.Equal(6 + 6 * third[5], third.Length);
            Assert.NotEqual(0, second[4]);
            Assert.Equal(0, third[4]);

            // A delay swinging across 40 µs and back: the second gap entry of the upper group
            // covers one step down and one step up, so its mean Doppler is 0.
            int[] swing = Profile.Read(Profile.Convert(
                "00:00:00.000 3.99997e-5 -100",
                "00:00:00.200 4.00003e-5 -100",
                "00:00:00.400 3.99997e-5 -100",
                "00:00:00.600 4.00003e-5 -100").Replace("000.fad_udyn", "001.fad_udyn"));
            Assert.Equal(5, swing[5]);
            Assert.Equal(0, Profile.Field(swing, 4)[2]);

            // A delay that crosses 40 µs only in the report's last record still gets its group,
            // whose last entry carries the additional-delay reset.
            int[] last = Profile.Read(Profile.Convert(
                "00:00:00.000 3.99997e-5 -100",
                "00:00:00.200 4.00003e-5 -100").Replace("000.fad_udyn", "001.fad_udyn"));
            Assert.Equal(unchecked((int)0xD0000000), Profile.Field(last, 5).Last());

            // A delay of exactly 40 µs is in the second group.
            int[] boundary = Profile.Read(Profile.Convert(
                "00:00:00.000 4e-5 -100",
                "00:00:01.200 4e-5 -100").Replace("000.fad_udyn", "001.fad_udyn"));
            Assert.Equal(new[] { 1200000, 1000 }, Profile.Field(boundary, 1));
        }

        [Fact]
        public void ReferenceFileHoldsStrongestMeanAndPathLoss()
        {
            string profile = Profile.Convert(
                "00:00:00.000 1e-5 -100",
                "00:00:00.500 1e-5 -90",
                "00:00:01.000 1e-5 -95");
            byte[] reference = File.ReadAllBytes(profile.Replace(".fad_udyn", ".ref"));
            Assert.Equal(-90f, BitConverter.ToSingle(reference, 12));
            Assert.Equal(-95f, BitConverter.ToSingle(reference, 16));
            Assert.Equal(90f, BitConverter.ToSingle(reference, 20));
        }

        [Fact]
        public void AttachKeepsObjectsOutOfTheApplicationWithClassAndShortPath()
        {
            using (Window window = new Window())
            {
                string xml = window.Attach("Scenario Demo 1 Jan 2026\nObject Satellite/Sat1\nObject Satellite/Sat1/Transmitter/Tx1 2.2\n")
                    .AllInstanceNamesToXML();
                StringCollection paths = (StringCollection)window.Call("GetObjectPathListFromInstanceNamesXml", xml, "");
                Assert.Equal(new[] { "/Application/STK/Scenario/Demo", "/Application/STK/Scenario/Demo/Satellite/Sat1",
                    "/Application/STK/Scenario/Demo/Satellite/Sat1/Transmitter/Tx1" }, paths.Cast<string>());
                Assert.Equal("Scenario", window.Call("ClassNameFromObjectPath", paths[0]));
                Assert.Equal("Transmitter", window.Call("ClassNameFromObjectPath", paths[2]));
                Assert.Equal("Satellite/Sat1/Transmitter/Tx1", window.Call("TruncatedObjectPath", paths[2]));
            }
        }

        [Fact]
        public void StatusKeepsTheLastTenNewestFirst()
        {
            using (Window window = new Window())
            {
                for (int i = 0; i < 12; i++)
                {
                    window.Call("SetStatus", "message " + i);
                }
                ComboBox status = window.Control<ComboBox>("Status_comboBox");
                Assert.Equal(10, status.Items.Count);
                Assert.EndsWith("message 11", (string)status.Items[0]);
                Assert.EndsWith("message 2", (string)status.Items[9]);
            }
        }

        [Fact]
        public void ExportCheckBoxesAlwaysEndWithExactlyOneChecked()
        {
            using (Window window = new Window())
            {
                CheckBox from = window.Control<CheckBox>("ExpWhatEph0_checkBox");
                CheckBox to = window.Control<CheckBox>("ExpWhatEph1_checkBox");
                foreach (Action change in new Action[] { () => to.Checked = true, () => to.Checked = false, () => from.Checked = false })
                {
                    change();
                    Assert.NotEqual(from.Checked, to.Checked);
                }
                Assert.True(to.Checked);
            }
        }
    }
}
