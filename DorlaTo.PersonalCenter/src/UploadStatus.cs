/*
 * Lists the states an upload can be in, including two fault cases.
 */
using System.Windows.Forms;

namespace DorlaTo.PersonalCenter
{
    public enum UploadStatus
    {
        NORMAL,UPLOADING, COMPLETED, FAULT_SPACENOTENOUGH, FAULT_OUTOFRULER
    }
}
