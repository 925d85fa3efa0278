using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.Forms
{
	public partial class TScreen
	{
		/// <summary>
		/// Lays the aligned top-level forms out in the work area (AForm first among forms of equal
		/// alignment); while alignment is disabled it only notes that a realign is needed.
		/// </summary>
		public void AlignForm(TCustomForm AForm)
		{
			if (FAlignLevel != 0)
				FControlState = FControlState | TControlState.csAlignmentNeeded;
			else
			{
				DisableAlign();
				try
				{
					TRect Rect = WorkAreaRect;
					AlignForms(AForm, ref Rect);
				}
				finally
				{
					FControlState = FControlState & ~TControlState.csAlignmentNeeded;
					EnableAlign();
				}
			}
		}
	}
}
