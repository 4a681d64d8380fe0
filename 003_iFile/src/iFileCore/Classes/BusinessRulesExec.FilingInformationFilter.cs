using System;

namespace iFile.iFileCore.Classes
{
    public partial class BusinessRulesExec
    {
        /// <summary>
        /// True when the element is one of the filing information fields kept on the startup
        /// sheet (column K holds their element ids), whose facts come from the questionnaire
        /// and not from the financial statements.
        /// </summary>
        private Boolean IsXbrlFsFieldElement(string elementId)
        {
            return FilingInformationElementData.GetData().ContainsKey(elementId);
        }
    }
}
