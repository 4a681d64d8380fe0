/*
 * Compile-time string keys for configuration settings, plus the literal "true". As const fields,
 * their values are built into each calling assembly when it is compiled.
 */
namespace iFile.Classes
{
    class ProjectConstants
    {
        public const string ConfigKeyAutoFillValues = "AutoFillValues";
        public const string ConfigKeyToOverrideDuplicate = "ToOverrideDuplicate";
        public const string AlwaysAllowGenerate = "AlwaysAllowGenerate";
        public const string ValueTrue = "true";
        public const string EnableVersionCheck = "EnableVersionCheck";
        public const string MnItmFillRandomValues = "WriteValues";
    }
}
