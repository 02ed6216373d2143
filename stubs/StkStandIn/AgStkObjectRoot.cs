// Stand-in for the STK host's object root, not the real object model: STK is a host program that
// can't be had here. It holds a small scenario read from a plain-text file and acts on exactly the
// commands that Main_Form sends, throwing as the COM call would on anything else.
//
// The scenario file, one entry a line ('#' starts a comment), paths as Class/Name[/Class/Name]:
//   Scenario <name> <date, e.g. 1 Jan 2026>
//   Object <path> [<frequency in GHz for a transmitter, else an ephemeris file beside this file>]
//   Sample <transmitter path> <receiver path> <hh:mm:ss.fff> <delay s> <attenuation dB> <Doppler Hz>
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using AGI.STKUtil;

namespace AGI.STKObjects
{
    public class AgStkObjectRoot
    {
        private string scenarioName;
        private string scenarioDate;
        private readonly List<string> objectPaths = new List<string>();
        private readonly Dictionary<string, string> frequencies_GHz = new Dictionary<string, string>();
        private readonly Dictionary<string, string> ephemerides = new Dictionary<string, string>();
        private readonly Dictionary<string, List<string>> samples = new Dictionary<string, List<string>>();
        private readonly HashSet<string> accesses = new HashSet<string>();
        private readonly Dictionary<string, string[]> reportStyles = new Dictionary<string, string[]>();

        public AgStkObjectRoot(string scenarioFile)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(scenarioFile));
            foreach (string line in File.ReadAllLines(scenarioFile))
            {
                string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#"))
                {
                    continue;
                }
                switch (words[0])
                {
                    case "Scenario":
                        scenarioName = words[1];
                        scenarioDate = string.Join(" ", words, 2, words.Length - 2);
                        break;
                    case "Object":
                        objectPaths.Add(words[1]);
                        if (words.Length > 2 && ClassName(words[1]) == "Transmitter")
                        {
                            frequencies_GHz[words[1]] = words[2];
                        }
                        else if (words.Length > 2)
                        {
                            ephemerides[words[1]] = File.ReadAllText(Path.Combine(folder, words[2]));
                        }
                        break;
                    case "Sample":
                        string pair = words[1] + " " + words[2];
                        if (!samples.ContainsKey(pair))
                        {
                            samples[pair] = new List<string>();
                        }
                        samples[pair].Add(string.Join(" ", words, 3, 4));
                        break;
                    default:
                        throw new FormatException("Unknown scenario line: " + line);
                }
            }
        }

        public string AllInstanceNamesToXML()
        {
            string scenarioPath = "/Application/STK/Scenario/" + scenarioName;
            XElement scenario = ObjectElement("Scenario", scenarioPath);
            foreach (string path in objectPaths)
            {
                scenario.Add(ObjectElement(ClassName(path), scenarioPath + "/" + path));
            }
            XElement application = ObjectElement("Application", "/Application/STK");
            application.Add(scenario);
            return application.ToString();
        }

        public IAgExecCmdResult ExecuteCommand(string command)
        {
            Match m;
            if ((m = Regex.Match(command, "^SetState \\*/(\\S+) File \"([^\"]*)\"$")).Success)
            {
                // The stub keeps the file's text without parsing it, whereas STK reads the
                // ephemeris and refuses a file it cannot parse.
                ephemerides[Find(m.Groups[1].Value)] = File.ReadAllText(Existing(m.Groups[2].Value));
            }
            else if ((m = Regex.Match(command, "^ExportDataFile \\*/(\\S+) Ephemeris \"([^\"]*)\" Type STK CoordSys Fixed CentralBody Earth InterpBoundaries Include$")).Success)
            {
                string ephemeris;
                if (!ephemerides.TryGetValue(Find(m.Groups[1].Value), out ephemeris))
                {
                    throw new COMException("Object has no ephemeris: " + m.Groups[1].Value);
                }
                // The stub writes back the text it was given, unchanged, whereas STK writes an
                // ephemeris it computes in the requested coordinate system.
                File.WriteAllText(m.Groups[2].Value, ephemeris);
            }
            else if ((m = Regex.Match(command, "^Access \\*/(\\S+) \\*/(\\S+) FixedSampleStep 0\\.2 EventsBasedOnSamples On TimePeriod Scenario$")).Success)
            {
                accesses.Add(Find(m.Groups[1].Value) + " " + Find(m.Groups[2].Value));
            }
            else if ((m = Regex.Match(command, "^ReportStyle \\* Load \"([^\"]*)\"$")).Success)
            {
                string styleFile = Existing(m.Groups[1].Value);
                reportStyles[Path.GetFileNameWithoutExtension(styleFile)] = File.ReadAllLines(styleFile);
            }
            else if ((m = Regex.Match(command, "^ReportCreate \\*/(\\S+) Type Save Style \"([^\"]*)\" File \"([^\"]*)\" AccessObject \\*/(\\S+)$")).Success)
            {
                CreateReport(Find(m.Groups[1].Value) + " " + Find(m.Groups[4].Value), m.Groups[2].Value, m.Groups[3].Value);
            }
            else if ((m = Regex.Match(command, "^Transmitter_RM \\*/(\\S+) GetValue Model\\.Frequency$")).Success)
            {
                string frequency;
                if (!frequencies_GHz.TryGetValue(Find(m.Groups[1].Value), out frequency))
                {
                    throw new COMException("Object has no frequency: " + m.Groups[1].Value);
                }
                return new AgExecCmdResult("Model.Frequency = " + frequency + " GHz");
            }
            else
            {
                throw new COMException("Unknown command: " + command);
            }
            return new AgExecCmdResult();
        }

        /// <summary>
        /// Writes the style's columns as the header, a dashed separator, then one access sample a
        /// line, each after the scenario's date.
        /// </summary>
        private void CreateReport(string pair, string style, string reportFile)
        {
            string[] columns;
            if (!accesses.Contains(pair) || !samples.ContainsKey(pair))
            {
                throw new COMException("No access computed for " + pair);
            }
            if (!reportStyles.TryGetValue(style, out columns))
            {
                throw new COMException("Report style not loaded: " + style);
            }
            string header = string.Join("  ", columns);
            List<string> lines = new List<string>();
            lines.Add(header);
            lines.Add(new string('-', Math.Max(12, header.Length)));
            foreach (string sample in samples[pair])
            {
                // The stub takes these lines from the Sample entries in file order, whereas STK
                // computes them from the access.
                lines.Add(scenarioDate + " " + sample);
            }
            File.WriteAllLines(reportFile, lines);
        }

        private string Find(string path)
        {
            if (!objectPaths.Contains(path))
            {
                throw new COMException("Unknown object: " + path);
            }
            return path;
        }

        private static string Existing(string file)
        {
            if (!File.Exists(file))
            {
                throw new COMException("File not found: " + file);
            }
            return file;
        }

        private static string ClassName(string path)
        {
            string[] parts = path.Split('/');
            return parts[parts.Length - 2];
        }

        private static XElement ObjectElement(string className, string path)
        {
            return new XElement("object", new XAttribute("class", className), new XAttribute("path", path));
        }
    }
}
