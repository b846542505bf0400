using System;

namespace BaseUtils
{
    /// <summary>
    /// Number of antennas of a reader, with its antenna gain and cable loss when they are fixed.
    /// </summary>
    public struct Antenna
    {
        public uint NumOfAntennas;
        public float AntennaGain;
        public float CableLoss;
    }

    /// <summary>
    /// The selectable output power steps in mW and the default one.
    /// </summary>
    public struct PowerInfo
    {
        private ushort[] _power_steps;
        private ushort _default_power;

        public ushort[] getPowerSteps() { return _power_steps; }
        public void setPowerSteps(ushort[] steps) { _power_steps = steps; }
        public ushort getDefaultPower() { return _default_power; }
        public void setDefaultPower(ushort power) { _default_power = power; }
    }

    /// <summary>
    /// One air link protocol, named as CAENRFIDProtocol names it.
    /// </summary>
    public class Protocol
    {
        private string _proto;
        public bool IsDefaultProto;

        public string getProto() { return _proto; }
        public void setProto(string proto) { _proto = proto; }
    }

    /// <summary>
    /// One RF regulation, named as CAENRFIDRFRegulations names it, with its channels and link
    /// profiles.
    /// </summary>
    public class Regulation
    {
        private string _reg;
        public bool IsDefaultRegulation;
        public bool HaveChannelIndexed;
        public bool HaveFixedChannel;
        public Channel[] Channels;
        public LinkProfile[] LinkProfiles;

        public string getRegs() { return _reg; }
        public void setReg(string reg) { _reg = reg; }
    }

    /// <summary>
    /// A channel of a regulation; with channel indexing it also carries the index sent to the reader.
    /// </summary>
    public struct Channel
    {
        private ushort _chan;
        private ushort _index;
        public bool IsDefaultChannel;
        public bool IsChannelIndex;

        public ushort getChan() { return _chan; }
        public void setChan(ushort chan) { _chan = chan; }
        public ushort getChannelIndex() { return _index; }
        public void setChannelIndex(ushort index) { _index = index; }
    }

    /// <summary>
    /// A link profile of a regulation, named as CAENRFIDBitRate names it.
    /// </summary>
    public struct LinkProfile
    {
        private string _link_prof;
        private bool _default;

        public string getLinkProf() { return _link_prof; }
        public void setLinkProf(string link_prof) { _link_prof = link_prof; }
        public bool getDefLinkProf() { return _default; }
        public void setDefLinkProf(bool is_default) { _default = is_default; }
    }
}
