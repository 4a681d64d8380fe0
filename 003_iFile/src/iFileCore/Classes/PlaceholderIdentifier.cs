namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Internal Class to hold Placeholder Key to be used for Identification of various
    /// placeholders.
    /// </summary>
    internal static class PlaceholderIdentifier
    {
        /// <summary>
        /// The Name to Identify the Layout SC DM Row
        /// </summary>
        public const string LayoutSCSR = "#LAYOUTSCSR#";

        /// <summary>
        /// The Name to Identify the Layout EC DM Row.
        /// </summary>
        public const string LayoutECSR = "#LAYOUTECSR#";

        /// <summary>
        /// The Name to Identify the Layout SC DM Col.
        /// </summary>
        public const string LayoutSCER = "#LAYOUTSCER#";

        /// <summary>
        /// The Name to Identify the Layout EC DM Col.
        /// </summary>
        public const string LayoutECER = "#LAYOUTECER#";

        /// <summary>
        /// The Name to Identify the Table
        /// </summary>
        public const string Table = "#TABLE#";

        /// <summary>
        /// The Name to Identify the Company
        /// </summary>
        public const string Company = "#COMP#";
        
        /// <summary>
        /// The Name to Identify the Global Start Date
        /// </summary>
        public const string GlobalStartDate = "#GLSTDT#";

        /// <summary>
        /// The Name to Identify the Global End Date
        /// </summary>
        public const string GlobalEndDate = "#GLENDT#";

        /// <summary>
        /// The Name to Identify the Global Scale
        /// </summary>
        public const string GlobalScale = "#GLSCL#";

        /// <summary>
        /// The Name to Identify the Global Unit
        /// </summary>
        public const string GlobalUnit = "#GLUN#";

        /// <summary>
        /// The Name to Identify the Global Domain
        /// </summary>
        public const string GlobalDomain = "#GLDOM#";

        /// <summary>
        /// The Name to Identify the StartDate in the table
        /// </summary>
        public const string StartDate = "#STDT#";

        /// <summary>
        /// The Name to Identify the EndDate in the Table.
        /// </summary>
        public const string EndDate = "#ENDT#";
        
        /// <summary>
        /// The Name to Identify the Scale in the Table
        /// </summary>
        public const string Scale = "#SCL#";

        /// <summary>
        /// The Name to Identify the Unit in the Table
        /// </summary>
        public const string Unit = "#UN#";

        /// <summary>
        /// The Name to Identify the External Domain in the Table.
        /// </summary>
        public const string ExtDomain = "#EXTDOM#";

        /// <summary>
        /// The Name to Identify the Dynamic Domain in the Table.
        /// </summary>
        public const string DynDomain = "#DYNDOM#";

        /// <summary>
        /// The Name to Identify the Domain in the Table
        /// </summary>
        public const string Domain = "#DOM#";
        
        /// <summary>
        /// The Name to Identify the Primary in the Table
        /// </summary>
        public const string Primary = "#PRIM#";

        /// <summary>
        /// The Name to Identify the Serial in the Table.
        /// </summary>
        public const string Serial = "#SERIAL#";

        /// <summary>
        /// The Name to Identify the Primary User Label in the Table.
        /// </summary>
        public const string PrmUserLabel = "#PRMUSRLBL#";

        /// <summary>
        /// The Name to Identify the Domain User Label in the Table
        /// </summary>
        public const string DomUserLabel = "#DIMUSRLBL#";

        /// <summary>
        /// The Name to Identify the Tuple
        /// </summary>
        public const string Tuple = "#TUPLE#";

        /// <summary>
        /// The name to Identify the Start and End Date Combination
        /// </summary>
        public const string StartEndDate = "#STDTENDTDATE#";

        /// <summary>
        /// The Name to Identify the Unit and Scale Combination
        /// </summary>
        public const string UnitScale = "#UNITSCALE#";

        /// <summary>
        /// The Name to Identify the Group Header
        /// </summary>
        public const string GroupHeader = "#GRPHEAD#";
        
        /// <summary>
        /// The Name to Identify the Custom Placeholder
        /// </summary>
        public const string Custom = "#CustPlc#";

        /// <summary>
        /// The Name to Identify the Typed Dimension and HQNR and the values should be a reference to the Typed Dimensions
        /// Sheet.
        /// </summary>
        public const string TypedDimension = "#TYPDIM#";

        /// <summary>
        /// The Name to Identify the Table Header.
        /// </summary>
        public const string TableHeader = "#TblHeadPlc#";

        /// <summary>
        /// The Name to Identify the Column Header
        /// </summary>
        public const string ColHeader = "#ColHeader#";

        /// <summary>
        /// The Name to Identify the Row Header
        /// </summary>
        public const string RowHeader = "#RowHeader#";

        /// <summary>
        /// The Name to Identify the Tuple that is a mutiple selection dim member row based tuple
        /// </summary>
        public const string TypedTotal = "#TYPEDTOT#";
    }
}
