/*
 * Constants for a seven-column grid of rule errors: the header text shown, the column names and
 * the column positions, grouped by kind under matching field names.
 */
namespace ZenvaNia.Package
{
public class DgvColumns
{
public class Headers
{
public const string SerialNumber = "Sr No";
public const string ErrorType = "Error Type";
public const string Rule = "Rule";
public const string RuleDescription = "Rule Description";
public const string SheetName = "Sheet Name";
public const string CellReference = "Cell Reference";
public const string CellValue = "Cell Value";
}
public class Name
{
public const string SerialNumber = "SrNo";
public const string ErrorType = "ErrorType";
/// <summary>
/// The Rule column's name is DispRuleId, not Rule.
/// </summary>
public const string Rule = "DispRuleId";
public const string RuleDescription = "RuleDescription";
public const string SheetName = "SheetName";
public const string CellReference = "CellReference";
public const string CellValue = "CellValue";
}
/// <summary>
/// Positions follow a different order from the declarations above: CellValue is at 4, ahead of
/// SheetName and CellReference.
/// </summary>
public class Indexes
{
public const int SerialNumber = 0;
public const int ErrorType = 1;
public const int Rule = 2;
public const int RuleDescription = 3;
public const int CellValue = 4;
public const int SheetName = 5;
public const int CellReference = 6;
}
}
}
