namespace iFile.iFileCore.Classes
{
    public partial class LabelDescripttion
    {
        /// <summary>
        /// The language of ArLabel: "ms" when the generic linkbase has a Malay label for the same source, else the
        /// English label's language (ArLabel then repeats EngLabel). Set in GetGenericLabelDescription.
        /// </summary>
        public string Lang { get; set; }
    }
}
