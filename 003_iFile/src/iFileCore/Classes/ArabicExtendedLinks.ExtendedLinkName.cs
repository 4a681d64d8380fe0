namespace iFile.iFileCore.Classes
{
    public partial class LabelDescripttion
    {
        /// <summary>
        /// The role URI of the extended link whose roleType the generic label is for (empty for labels of other
        /// resources). Set in GetGenericLabelDescription from the arc's source href.
        /// </summary>
        public string ExtendedLinkName { get; set; }
    }
}
