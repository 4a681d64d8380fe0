// Stand-in for the Mso enums of Microsoft.Office.Core (assembly "office"), the Office core type library.
// Only the values the add-in and the Excel stand-in use; the numbers are those of the type library.
namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0,
        msoCTrue = 1
    }

    public enum MsoControlType
    {
        msoControlButton = 1,
        msoControlPopup = 10
    }

    public enum MsoBarPosition
    {
        msoBarRight = 2
    }

    public enum MsoZOrderCmd
    {
        msoSendToBack = 1
    }

    public enum MsoAutoShapeType
    {
        msoShapeRectangle = 1
    }

    public enum MsoTextOrientation
    {
        msoTextOrientationHorizontal = 1
    }

    public enum MsoScaleFrom
    {
        msoScaleFromTopLeft = 0
    }
}
