using System.Resources;

namespace iFile.iFileCustom.Utility
{
    /// <summary>
    /// Gives the add-in's message resources (MessageResource.resx) for texts looked up by key,
    /// e.g. the "SectionText" caption of the layout nodes in the element list.
    /// </summary>
    public static class ManageResourceReader
    {
        public static ResourceManager ReadResources()
        {
            return MessageResource.ResourceManager;
        }
    }
}
