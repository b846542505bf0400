/*
 * Builds a reader description from a plain-text file of key:value lines. The file sits in a folder
 * named after the reader, beside the executing assembly. Parse reads every line into memory, skips
 * comment and blank lines, and dispatches on the text before the first colon. Each key fills the
 * antenna, power, protocol, regulation, GPIO or flag fields of a fresh instance. Values that hold
 * lists are comma-separated, and a '_d' suffix marks the default item. ToString renders the same
 * fields as a multi-line report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BaseUtils
{
    ///<summary>
    ///Class ReaderPreferences describes the characteristics of a UHF Reader:
    ///the number and disposition of antennas, the selectable link profiles,
    ///the available protocols, the regulations, the availability of the LBT, the output power steps.
    ///This information is read from a configuration file.
    ///</summary>
    /// <listitem>
    ///<ul> reader_antennas, a structure to store the number of antennas, the antenna gain if fixed, the cable losses if fixed. </ul>
    ///<ul> reader_powers, the value of the power steps and the default power. </ul>
    ///<ul> reader_protocols, the list of selectable protocols. </ul>
    ///<ul> reader_regulations, the list of selectable Regulations. For each Regulation there are the channels and the link profiles. </ul>
    ///<ul> HaveLBT, true when the Listem Before talk is implemented.</ul>
    ///<ul> HaveAntennaStatusSensor, true when an impedance matching antenna's status sensor is present on the reader.</ul>
    ///<ul> HaveBuffer, true when the on-board tag memory buffer is present.</ul>
    ///<ul> CWEnabling, true when the reader software can switch off the carrier waves.</ul>
    ///<ul> HaveTrigger, true when the reader can be triggered by an external device.</ul>
    ///<ul> HaveRFmatching, true when the reader has a tunable impedance matching.</ul>
    ///<ul> GPIOS, array of configuration modes of the GPIO pins.</ul></listitem>
    public class ReaderPreferences
    {
        /// <summary>
        /// Length of the default GPIO array. Parse writes GPIO entries into that array by position,
        /// so a GPIO line with more entries than the array holds raises IndexOutOfRangeException.
        /// </summary>
        public const int MAX_NUM_GPIO = 16;

        //GPIO modes
        public const int GPIO_DISABLED = 0;
        /// <summary>
        /// Mode codes stored in GPIOS, from GPIO_DISABLED = 0 to GPIO_FIXOUT = 3. ToString prints
        /// Dis., Free., FixIN. or FixOUT. for these four codes and prints nothing for any other
        /// value.
        /// </summary>
        public const int GPIO_FREE = 1;
        public const int GPIO_FIXIN = 2;
        public const int GPIO_FIXOUT = 3;
        /// <summary>
        /// Backing field for NumOfSources, set only by the 'Source' key; it stays 0 when the file
        /// has no such key.
        /// </summary>
        private uint _num_of_sources;

        /// <summary>
        /// Starts as 16 zeros, so any pin the file does not mention reads as GPIO_DISABLED.
        /// </summary>
        private uint[] gpios = new uint[MAX_NUM_GPIO];
        public uint NumOfSources
        {
            get { return _num_of_sources; }
            set { _num_of_sources = value; }
        }
        /// <summary>
        /// The getter returns the array itself rather than a copy. Parse writes into it by index,
        /// and a caller's changes show up in ToString.
        /// </summary>
        public uint[] GPIOS
        {
            get { return gpios;}
            set { gpios=value; }
        }
        //Antenna_Structure
        public Antenna reader_antennas;

        //Power_Structure
        public PowerInfo reader_powers;

        //Protocol_Structure
        public List<Protocol> reader_protocols;

        //Regulation Structure
        public List<Regulation> reader_regulations;

        /// <summary>
        /// Each capability flag is set only by its own key and stays false when that key is absent.
        /// LBT sets HaveLBT, AntennaStatusSensor sets HaveAntennaStatusSensor, Buffered sets
        /// HaveBuffer, HaveTrigger sets HaveTrigger, RFImpedanceMatching sets HaveRFmatching, and
        /// CWEnabling, RCM, TID, PC and XPC set the fields of the same name.
        /// </summary>
        public bool HaveLBT;
        public bool HaveAntennaStatusSensor;
        public bool HaveBuffer;
        public bool CWEnabling;
        public bool HaveTrigger;
        public bool HaveRFmatching;
        public bool RCM;
        public bool TID;
        public bool PC;
        public bool XPC;

        /// <summary>
        /// parses the reader configuration parameters in the specified file and returns the reader structure of the reader
        /// with the specified name
        /// </summary>
        /// <param name="reader_name">name of the reader</param>
        /// <returns>the reader structure of the reader with the specified name</returns>
        public static ReaderPreferences Parse(String reader_name)
        {
            // Reused by every switch case: value holds the colon-split fields of the current line,
            // and entries holds the comma-split list taken from one of them.
            string[] value;
            string[] entries;
            // The path uses backslash separators and the same name for both the folder and the
            // file. For example, reader 'R1' gives <assembly dir>\Base\Readers\R1\R1.txt.
            string reader_file = Path
                .GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                + "\\Base\\Readers\\" + reader_name + "\\" + reader_name + ".txt";
            // If the file cannot be opened, the error is written to CAENDEMOErrorLog.txt beside
            // the assembly, a sound is played and the exception is rethrown to the caller.
            System.IO.StreamReader fileReader = null;
            try
            {
                fileReader = new System.IO.StreamReader(reader_file);
            }
            catch (Exception e)
            {
                // StreamWriter(string) overwrites an existing file, so each failure replaces the
                // previous log text rather than appending to it.
                System.IO.StreamWriter errL = new System.IO.StreamWriter(Path
                    .GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                + "\\CAENDEMOErrorLog.txt");
                errL.WriteLine("ParsedReader.cs: " + e.Message);
                System.Media.SystemSounds.Exclamation.Play();
                errL.Close();
                // A bare throw keeps the original exception and its stack trace, and no instance
                // is returned.
                throw;
            }
            string line = "";
            List<string> lineslist = new List<string>();
            //read characteristic file
            while (line != null)
            {
                line = fileReader.ReadLine();
                if (line != null)
                {
                    lineslist.Add(line);
                }
            }
            fileReader.Close();
            // Every line fills this one instance. Scalar keys that appear twice keep the last
            // value, while each Protocol or Regulations line appends to its list.
            ReaderPreferences reader = new ReaderPreferences();

            // Both lists are created here, so ToString can iterate them even when the file has no
            // Protocol or Regulations lines.
            reader.reader_regulations = new List<Regulation>();
            reader.reader_protocols = new List<Protocol>();

            foreach (string linea in lineslist)
            {
                // Only lines whose first character is ';' or '#' count as comments, so a '#' after
                // leading spaces is parsed as a key. The key must match exactly, case-sensitive
                // and untrimmed: 'Source :3' reaches the default case and is ignored.
                if (!linea.StartsWith(";") && !linea.StartsWith("#") && !linea.Trim().Equals(""))
                {
                    // The line is split at every colon, so value[1] is only the text between the
                    // first and second colons. Regulations lines rely on this to carry four
                    // fields. A line with no colon throws IndexOutOfRangeException in any case
                    // that reads value[1].
                    value = linea.Split(':');
                    switch (value[0])
                    {
                        case "Source":
                            // UInt32.Parse accepts surrounding whitespace but throws
                            // FormatException on any other text. That exception is not caught, so
                            // it ends Parse.
                            reader.NumOfSources = UInt32.Parse(value[1]);
                            break;

                        case "Antenna":
                            reader.reader_antennas.NumOfAntennas = UInt32.Parse(value[1]);
                            break;

                        case "AntennaGain":
                            // Floats are parsed with the invariant culture, so '2.5' means 2.5
                            // whatever the system's decimal separator is.
                            reader.reader_antennas.AntennaGain = float.Parse(value[1], System.Globalization.CultureInfo.InvariantCulture);
                            break;

                        case "CableLoss":
                            reader.reader_antennas.CableLoss = float.Parse(value[1], System.Globalization.CultureInfo.InvariantCulture);
                            break;

                        case "Power":
                            // Example: 'Power:100,200_d,500' gives steps {100, 200, 500} and a
                            // default of 200. The '_d' is removed before the step is stored, so
                            // the default is also one of the steps. When several entries carry
                            // '_d', the last one wins.
                            entries = value[1].Split(',');
                            ushort[] power_steps = new ushort[entries.Length];
                            for (int i = 0; i < entries.Length; i++)
                            {
                                if (entries[i].EndsWith("_d"))
                                {
                                    entries[i] = entries[i].Replace("_d", "");
                                    reader.reader_powers.setDefaultPower(UInt16.Parse(entries[i]));
                                }
                                power_steps[i] = UInt16.Parse(entries[i]);
                            }
                            reader.reader_powers.setPowerSteps(power_steps);
                            break;

                        case "Protocol":
                            // Tokens reach setProto without trimming. An entry with '_d' becomes
                            // the default, and several such entries are all flagged as default.
                            entries = value[1].Split(',');
                            foreach (string token in entries)
                            {
                                Protocol tempProto = new Protocol();
                                if (token.EndsWith("_d"))
                                {
                                    tempProto.IsDefaultProto = true;
                                    tempProto.setProto(token.Replace("_d", ""));
                                }
                                else
                                {
                                    tempProto.setProto(token);
                                } 
                              // Each token gets its own Protocol, so every entry keeps its name and
                              // default flag.
                              reader.reader_protocols.Add(tempProto);
                            }
                            break;

                        // A Regulations line has five colon fields: Regulations:<indexed
                        // flag>:<name>[_d]:<channels>:<link profiles>. Example:
                        // 'Regulations:1:REG_d:0-10,1-11_d:P1,P2_d' gives an indexed default
                        // regulation with channels index 0 to 10 and index 1 to 11. Channel 11 and
                        // profile P2 are its defaults.
                        case "Regulations":
                            Regulation reg = new Regulation();

                            // Channel indexing is on only when the flag is exactly '1' and the
                            // channel field is an explicit list. A channel field starting with '#'
                            // always turns indexing off.
                            if (value[1].Equals("1") && !value[3].StartsWith("#"))
                            {
                                reg.HaveChannelIndexed = true;
                            }
                            else
                            {
                                reg.HaveChannelIndexed = false;
                            }
                            //setting regulations
                            if (value[2].EndsWith("_d"))
                            {
                                // The '_d' is removed from the name. Several regulations in one
                                // file can each end up with IsDefaultRegulation true.
                                value[2] = value[2].Replace("_d", "");
                                reg.IsDefaultRegulation = true;
                                reg.setReg(value[2]);
                            }
                            else
                            {
                                reg.setReg(value[2]);
                            }

                            // A '#' field is not a list. A '#' followed by a number N creates
                            // channels 0 to N-1 with channel 0 as default, so '#3' gives channels
                            // 0, 1 and 2. Anything else after '#', such as '#' alone, marks the
                            // regulation as fixed-channel, and this code assigns no Channels
                            // array.
                            if (value[3].StartsWith("#"))   //fixed channel case
                            {
                                int channel_count;
                                if (!int.TryParse(value[3].Replace("#", ""), out channel_count))   //default channel case
                                {
                                    reg.HaveFixedChannel = true;
                                }

                                else
                                {
                                    reg.HaveFixedChannel = false;
                                    //setting channels
                                    reg.Channels = new Channel[channel_count];
                                    for (int i = 0; i < channel_count; i++)
                                    {
                                        reg.Channels[i].setChan((UInt16)i);
                                        reg.Channels[i].IsDefaultChannel = i == 0;         //taken first cahnnel as default
                                    }
                                }
                            }
                            else
                            {    //non-fixed channel case
                                // Each item may end with '_d'. In indexed mode an item is
                                // 'index-channel', so '3-7' sets index 3 and channel 7; otherwise
                                // it is a bare channel number. An indexed item with no '-' makes
                                // index_channel[1] throw IndexOutOfRangeException.
                                entries = value[3].Split(',');
                                reg.Channels = new Channel[entries.Length];
                                string[] index_channel;
                                for (int i = 0; i < entries.Length; i++)
                                {
                                    if (entries[i].EndsWith("_d"))
                                    {
                                        reg.Channels[i].IsDefaultChannel = true;
                                        entries[i] = entries[i].Replace("_d", "");
                                    }
                                    else
                                    {
                                        reg.Channels[i].IsDefaultChannel = false;
                                    }
                                    if (reg.HaveChannelIndexed)
                                    {
                                        index_channel = entries[i].Split('-');
                                        reg.Channels[i].IsChannelIndex = true;
                                        reg.Channels[i].setChannelIndex(UInt16.Parse(index_channel[0]));
                                        reg.Channels[i].setChan(UInt16.Parse(index_channel[1]));
                                    }
                                    else
                                    {
                                        reg.Channels[i].IsChannelIndex = false;
                                        reg.Channels[i].setChan(UInt16.Parse(entries[i]));
                                    }
                                }
                            }

                            // A line with fewer than five colon fields throws
                            // IndexOutOfRangeException here or at the value[3] checks above.
                            entries = value[4].Split(',');
                            reg.LinkProfiles = new LinkProfile[entries.Length];
                            for (int i = 0; i < entries.Length; i++)
                            {
                                if (entries[i].EndsWith("_d"))
                                {
                                    reg.LinkProfiles[i] = new LinkProfile();
                                    reg.LinkProfiles[i].setDefLinkProf(true);
                                    reg.LinkProfiles[i].setLinkProf(entries[i].Replace("_d", ""));
                                }
                                else
                                {
                                    reg.LinkProfiles[i].setLinkProf(entries[i]);
                                }
                            }
                            // The regulation is added only after all of its fields have parsed.
                            // Even so, any exception on this line aborts the whole Parse.
                            reader.reader_regulations.Add(reg);
                            break;

                        case "LBT":
                            // Only the first comma item counts, and it is trimmed. 'LBT:1,x' sets
                            // true, and 'LBT: 0' or any value other than '1' sets false. The other
                            // flag cases below follow the same rule.
                            entries = value[1].Split(',');
                            if (entries[0].Trim().Equals("1"))
                            {
                                reader.HaveLBT = true;
                            }
                            else
                            {
                                reader.HaveLBT = false;
                            }
                            break;

                        case "AntennaStatusSensor":
                            entries = value[1].Split(',');
                            if (entries[0].Trim().Equals("1"))
                            {
                                reader.HaveAntennaStatusSensor = true;
                            }
                            else
                            {
                                reader.HaveAntennaStatusSensor = false;
                            }
                            break;

                        case "CWEnabling":
                            entries = value[1].Split(',');
                            if (entries[0].Trim().Equals("1"))
                            {
                                reader.CWEnabling = true;
                            }
                            else
                            {
                                reader.CWEnabling = false;
                            }
                            break;

                        case "Buffered":
                            entries = value[1].Split(',');
                            if (entries[0].Trim().Equals("1"))
                            {
                                reader.HaveBuffer = true;
                            }
                            else
                            {
                                reader.HaveBuffer = false;
                            }
                            break;

                        // Entries are stored by position, and values are not checked against the
                        // mode codes. For example, 'GPIO:1,0,3' sets pins 0 to 2 to FREE, DISABLED
                        // and FIXOUT and leaves the other pins unchanged.
                        case "GPIO":
                            entries = value[1].Split(',');
                            for (int i = 0; i < entries.Length; i++)
                            {
                                reader.GPIOS[i] = UInt32.Parse(entries[i]);
                            }
                            break;

                        case "HaveTrigger":
                            entries = value[1].Split(',');
                            if (entries[0].Trim().Equals("1"))
                            {
                                reader.HaveTrigger = true;
                            }
                            else
                            {
                                reader.HaveTrigger = false;
                            }
                            break;

                        case "RCM":
                            entries = value[1].Split(',');
                            if (entries[0].Trim().Equals("1"))
                            {
                                reader.RCM = true;
                            }
                            else
                            {
                                reader.RCM = false;
                            }
                            break;

                        case "TID":
                            entries = value[1].Split(',');
                            if (entries[0].Trim().Equals("1"))
                            {
                                reader.TID = true;
                            }
                            else
                            {
                                reader.TID = false;
                            }
                            break;

                        case "XPC":
                            entries = value[1].Split(',');
                            if (entries[0].Trim().Equals("1"))
                            {
                                reader.XPC = true;
                            }
                            else
                            {
                                reader.XPC = false;
                            }
                            break;
                        case "PC":
                            entries = value[1].Split(',');
                            if (entries[0].Trim().Equals("1"))
                            {
                                reader.PC = true;
                            }
                            else
                            {
                                reader.PC = false;
                            }
                            break;

                        case "RFImpedanceMatching":
                            entries = value[1].Split(',');
                            if (entries[0].Trim().Equals("1"))
                            {
                                reader.HaveRFmatching = true;
                            }
                            else
                            {
                                reader.HaveRFmatching = false;
                            }
                            break;

                        // Unknown keys are ignored, so a file can carry keys this parser does not
                        // read.
                        default:
                            break;
                    }
                }
            }
            return reader;
        }

        /// <summary>
        /// Reads reader_protocols and reader_regulations directly. An instance not built by Parse
        /// has null lists, and ToString then throws NullReferenceException.
        /// </summary>
        public override string ToString()
        {
            StringBuilder readerStr = new StringBuilder(1024);

            readerStr.AppendLine("Source: " + NumOfSources);
            readerStr.AppendLine();
            // Antennas are reported as fixed only when both gain and cable loss are above zero. A
            // file that gives only one of them prints just the antenna count.
            if (reader_antennas.AntennaGain > 0 && reader_antennas.CableLoss > 0)
            {
                readerStr.AppendLine("Antenna: " + reader_antennas.NumOfAntennas + " FIXED");
                readerStr.AppendLine("Antenna Gain: " + reader_antennas.AntennaGain);
                readerStr.AppendLine("Cable Loss: " + reader_antennas.CableLoss);
            }
            else
            {
                readerStr.AppendLine("Antenna: " + reader_antennas.NumOfAntennas);
            }
            readerStr.AppendLine();

            // With a single power step, the line shows getDefaultPower() rather than the step
            // itself. The two agree when that step was marked '_d'.
            if (reader_powers.getPowerSteps().Length == 1)
            {
                readerStr.AppendLine("Power is: " + reader_powers.getDefaultPower() + " mW FIXED");
            }
            else
            {
                readerStr.AppendLine("Power step are:");
                foreach (UInt16 pw in reader_powers.getPowerSteps())
                {
                    // Every step equal to the default is tagged, so duplicate steps with that
                    // value are all marked DEFAULT.
                    if (pw.Equals(reader_powers.getDefaultPower()))
                    {
                        readerStr.AppendLine("*) " + pw + " mW" + "  - (DEFAULT)");
                    }
                    else
                    {
                        readerStr.AppendLine("*) " + pw + " mW");
                    }
                }
            }
            readerStr.AppendLine();
            readerStr.AppendLine("Supported Air Link Protocol are:");
            foreach (Protocol proto in reader_protocols)
            {
                if (proto.IsDefaultProto)
                {
                    readerStr.AppendLine("*) " + proto.getProto() + "- (DEFAULT)");
                }
                else
                {
                    readerStr.AppendLine("*) " + proto.getProto());
                }
                readerStr.AppendLine();
            }
            readerStr.AppendLine();

            readerStr.AppendLine("Regualtions are:");
            String fix_string = "";
            // 'FIXED' is set only when exactly one regulation exists, and it is printed only on a
            // default regulation's line. Non-default lines show just the name.
            if (reader_regulations.Count == 1)
            {
                fix_string = "FIXED";
            }
            foreach (var reg in reader_regulations)
            {
                if (reg.IsDefaultRegulation)
                {
                    if (reg.HaveChannelIndexed)
                    {
                        readerStr.AppendLine("*)" + reg.getRegs() + " - " + fix_string + " (DEFAULT: Channel Indexing)");
                    }
                    else
                    {
                        readerStr.AppendLine("*)" + reg.getRegs() + " - " + fix_string + " (DEFAULT)");
                    }
                }
                else
                {
                    readerStr.AppendLine("*)" + reg.getRegs());
                }
                readerStr.Append("---Channels ");
                // Every channel is followed by ' | ', including the last one. Append adds no line
                // break, so the 'Regulations LinkProfiles:' header ends up on the same line as the
                // channels.
                for (int i = 0; i < reg.Channels.Length; i++)
                {
                    if (reg.Channels[i].IsChannelIndex)
                    {
                        readerStr.Append(reg.Channels[i].getChannelIndex() + "-" + reg.Channels[i].getChan());
                    }
                    else
                    {
                        readerStr.Append(reg.Channels[i].getChan());
                    }
                    if (reg.Channels[i].IsDefaultChannel)
                    {
                        readerStr.Append(" (DEFAULT)");
                    }
                    readerStr.Append(" | ");
                }
                readerStr.AppendLine("Regulations LinkProfiles:");
                foreach (var lp in reg.LinkProfiles)
                {
                    if (lp.getDefLinkProf())
                    {
                        readerStr.AppendLine("---" + lp.getLinkProf() + " (DEFAULT)");
                    }
                    else
                    {
                        readerStr.AppendLine("---" + lp.getLinkProf());
                    }
                }
                readerStr.AppendLine();
            }
            readerStr.AppendLine();
            if (HaveLBT)
            {
                readerStr.Append("LBT implemented:Yes");
            }
            else
            {
                readerStr.Append("LBT implemented:No");
            }
            readerStr.AppendLine();
            if (HaveAntennaStatusSensor)
            {
                readerStr.Append("Antenna status sensor present:Yes");
            }
            else
            {
                readerStr.Append("Antenna status sensor present:No");
            }
            readerStr.AppendLine();
            if (HaveBuffer)
            {
                readerStr.Append("Buffer present:Yes");
            }
            else
            {
                readerStr.Append("Buffer present:No");
            }
            readerStr.AppendLine();
            if (HaveTrigger)
            {
                readerStr.Append("Trigger present:Yes");
            }
            else
            {
                readerStr.Append("Trigger present:No");
            }

            readerStr.AppendLine();
            readerStr.AppendLine();
            if (RCM)
            {
                readerStr.Append("RCM present:Yes");
            }
            else
            {
                readerStr.Append("RCM present:No");
            }

            readerStr.AppendLine();
            readerStr.AppendLine();
            if (TID)
            {
                readerStr.Append("TID present:Yes");
            }
            else
            {
                readerStr.Append("TID present:No");
            }
            readerStr.AppendLine();

            readerStr.AppendLine();
            if (XPC)
            {
                readerStr.Append("XPC present:Yes");
            }
            else
            {
                readerStr.Append("XPC present:No");
            }

            readerStr.AppendLine();
            readerStr.AppendLine();
            if (PC)
            {
                readerStr.Append("PC present:Yes");
            }
            else
            {
                readerStr.Append("PC present:No");
            }
            
            readerStr.AppendLine();
            readerStr.AppendLine();
            readerStr.AppendLine("GPIO settigs:");
            // All entries are printed in array order, so with the default array all 16 pins
            // appear. A code outside 0 to 3 prints nothing, which leaves no gap marker.
            foreach (UInt32 gpio in GPIOS)
            {
                switch (gpio)
                {
                    case GPIO_DISABLED: readerStr.Append("*)Dis. ");
                        break;
                    case GPIO_FREE: readerStr.Append("*)Free. ");
                        break;
                    case GPIO_FIXIN: readerStr.Append("*)FixIN. ");
                        break;
                    case GPIO_FIXOUT: readerStr.Append("*)FixOUT. ");
                        break;
                }
            }
            return readerStr.ToString();
        }
    }
}
