namespace Prisaro.Service
{
	/// <summary>
	/// The horse name popup's input: riding or customizing the new horse needs a name.
	/// </summary>
	public partial class ChangeHorseNameService
	{
		private void NameInputFieldOnValueChanged(string horseName)
		{
			ManagePopupButtons(horseName.Trim().Length > 0);
		}
	}
}
