using System;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// The workbook to migrate is not an iFile template that can be read.
    /// </summary>
    public class InvalidTemplateException : Exception
    {
    }

    /// <summary>
    /// The workbook to migrate was made by a higher version of the tool.
    /// </summary>
    public class HigherVersionException : Exception
    {
    }
}
