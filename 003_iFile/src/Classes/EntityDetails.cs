using System.Collections.Generic;
using System.Xml.Linq;

namespace iFile.Classes
{
    /// <summary>
    /// Reads the entity codes of the EntityDetails settings file: Category elements (attribute
    /// Name), each holding Entity elements (attributes Name and Code).
    /// </summary>
    public class EntityDetails
    {
        /// <summary>
        /// The categories with their entities in file order; null when the file cannot be read.
        /// </summary>
        public List<Category> GetEntityDetailsFromXML()
        {
            XDocument xdoc = CommonData.GetXml(FolderSettingKeys.EntityDetails);
            if (xdoc == null)
                return null;
            List<Category> lstCategory = new List<Category>();
            foreach (XElement xCat in xdoc.Root.Elements("Category"))
            {
                Category objCat = new Category();
                objCat.CategoryName = (string)xCat.Attribute("Name");
                objCat.lstCatDetails = new List<CategoryDetails>();
                foreach (XElement xEnt in xCat.Elements("Entity"))
                {
                    objCat.lstCatDetails.Add(new CategoryDetails() { EntityName = (string)xEnt.Attribute("Name"), EntityCode = (string)xEnt.Attribute("Code") });
                }
                lstCategory.Add(objCat);
            }
            return lstCategory;
        }
    }

    /// <summary>
    /// One category of entities.
    /// </summary>
    public class Category
    {
        public string CategoryName { get; set; }
        public List<CategoryDetails> lstCatDetails { get; set; }
    }

    /// <summary>
    /// One entity: its name and code.
    /// </summary>
    public class CategoryDetails
    {
        public string EntityName { get; set; }
        public string EntityCode { get; set; }
    }
}
