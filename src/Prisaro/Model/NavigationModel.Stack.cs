namespace Prisaro.Model
{
	public partial class NavigationModel
	{
		public bool StackContains(ObjectiveType type)
		{
			foreach (Objective objective in _objectives)
			{
				if (objective.type == type)
				{
					return true;
				}
			}
			return false;
		}
	}
}
