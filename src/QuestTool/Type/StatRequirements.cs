using Prisaro.Type;

namespace QuestTool.Type
{
	public class StatRequirements
	{
		private int _jump;
		private int _speed;
		private int _stamina;

		public StatRequirements(int jump, int speed, int stamina)
		{
			_jump = jump;
			_speed = speed;
			_stamina = stamina;
		}

		public int jump
		{
			get { return _jump; }
		}

		public int speed
		{
			get { return _speed; }
		}

		public int stamina
		{
			get { return _stamina; }
		}

		public bool IsHorseFitRequirements(Horse horse, bool ridden = false)
		{
			return (!ridden || !horse.isInTraining) && horse.jump >= _jump && horse.speed >= _speed && horse.stamina >= _stamina;
		}
	}
}
