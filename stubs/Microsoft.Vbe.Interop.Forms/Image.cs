// Stand-in for Microsoft.Vbe.Interop.Forms.Image (Microsoft.Vbe.Interop.Forms.dll), the image control of
// Office forms. The code only keeps a list of them, so the type has no members.
namespace Microsoft.Vbe.Interop.Forms
{
    public interface Image
    {
    }
}
