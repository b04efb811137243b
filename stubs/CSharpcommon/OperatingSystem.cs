// Stand-in for the native library "CSharpcommon"'s operating system description (not this program's
// code): platform, major version and architecture of the running system, from the framework.
using System;

namespace meldanix
{
    /// <summary>A named constant; constants with the same name are equal.</summary>
    public class OperatingSystemConstant
    {
        private readonly string name;

        internal OperatingSystemConstant(string name)
        {
            this.name = name;
        }

        public bool operatorEquals(OperatingSystemConstant other)
        {
            return other != null && other.GetType() == GetType() && other.name == name;
        }

        public string toString()
        {
            return name;
        }

        public string value()
        {
            return name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class OperatingSystemPlatform : OperatingSystemConstant
    {
        internal OperatingSystemPlatform(string name) : base(name) { }
    }

    public class OperatingSystemArchitecture : OperatingSystemConstant
    {
        private OperatingSystemArchitecture(string name) : base(name) { }

        public static OperatingSystemArchitecture X86_32() { return new OperatingSystemArchitecture("X86_32"); }
        public static OperatingSystemArchitecture X86_64() { return new OperatingSystemArchitecture("X86_64"); }
    }

    public class OperatingSystemMajorVersion : OperatingSystemConstant
    {
        private OperatingSystemMajorVersion(string name) : base(name) { }

        public static OperatingSystemMajorVersion UNKNOWN() { return new OperatingSystemMajorVersion("UNKNOWN"); }
        public static OperatingSystemMajorVersion WIN_XP() { return new OperatingSystemMajorVersion("WIN_XP"); }
        public static OperatingSystemMajorVersion WIN_SERVER_2003() { return new OperatingSystemMajorVersion("WIN_SERVER_2003"); }
        public static OperatingSystemMajorVersion WIN_SERVER_2003_R2() { return new OperatingSystemMajorVersion("WIN_SERVER_2003_R2"); }
        public static OperatingSystemMajorVersion WIN_VISTA() { return new OperatingSystemMajorVersion("WIN_VISTA"); }
        public static OperatingSystemMajorVersion WIN_7() { return new OperatingSystemMajorVersion("WIN_7"); }
        public static OperatingSystemMajorVersion WIN_8() { return new OperatingSystemMajorVersion("WIN_8"); }
        public static OperatingSystemMajorVersion WIN_8_1() { return new OperatingSystemMajorVersion("WIN_8_1"); }
        public static OperatingSystemMajorVersion WIN_10() { return new OperatingSystemMajorVersion("WIN_10"); }

        /// <summary>The Windows release of an NT version number; UNKNOWN for other systems.</summary>
        internal static OperatingSystemMajorVersion Of(System.OperatingSystem os)
        {
            if (os.Platform != PlatformID.Win32NT)
            {
                return UNKNOWN();
            }
            Version v = os.Version;
            switch (v.Major * 10 + v.Minor)
            {
                case 51: return WIN_XP();
                case 52: return WIN_SERVER_2003();
                case 60: return WIN_VISTA();
                case 61: return WIN_7();
                case 62: return WIN_8();
                case 63: return WIN_8_1();
                default: return v.Major >= 10 ? WIN_10() : UNKNOWN();
            }
        }
    }

    public class OperatingSystem
    {
        private readonly OperatingSystemPlatform platform;
        private readonly OperatingSystemMajorVersion major;
        private readonly OperatingSystemArchitecture architecture;

        private OperatingSystem()
        {
            platform = new OperatingSystemPlatform(Environment.OSVersion.Platform.ToString());
            major = OperatingSystemMajorVersion.Of(Environment.OSVersion);
            architecture = Environment.Is64BitOperatingSystem ? OperatingSystemArchitecture.X86_64() : OperatingSystemArchitecture.X86_32();
        }

        public static OperatingSystem getCurrentOperatingSystem()
        {
            return new OperatingSystem();
        }

        public static OperatingSystemMajorVersion getCurrentOperatingSystemMajor()
        {
            return OperatingSystemMajorVersion.Of(Environment.OSVersion);
        }

        public OperatingSystemPlatform getPlatform()
        {
            return platform;
        }

        public OperatingSystemMajorVersion getMajor()
        {
            return major;
        }

        public OperatingSystemArchitecture getArchitecture()
        {
            return architecture;
        }

        public string toString()
        {
            return major.toString() + " " + architecture.toString();
        }

        public override string ToString()
        {
            return toString();
        }
    }
}
