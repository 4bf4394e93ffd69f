namespace Prisaro.Interface
{
	public interface IShowLoadingPopup
	{
		void ShowLoading();
		void HideLoading();
	}
}
