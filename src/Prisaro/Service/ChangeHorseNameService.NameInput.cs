namespace Prisaro.Service
{
	public partial class ChangeHorseNameService
	{
		private void NameInputFieldOnValueChanged(string horseName)
		{
			ManagePopupButtons(horseName.Trim().Length > 0);
		}
	}
}
