/*
 * Marks an activity as done in the scene's ActivityModel when an ActivityEvent arrives. It also
 * records the activity and map ids as string parameters.
 */
using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

public class ActivityDoneController : AbstractController
{
	private Dictionary<string, string> _parameters = new Dictionary<string, string>();
	private MapModel _mapModel;
	private ActivityModel _activityModel;

	public ActivityDoneController() : base()
	{
	}

	public override void CreationComplete()
	{
		_mapModel = GetModel<MapModel>();
		// The model is looked up with the scene id that MapModel holds when CreationComplete runs,
		// so Execute writes to that scene's activity model.
		_activityModel = GetDuplicate<ActivityModel>(_mapModel.sceneId);
	}

	public override void Execute()
	{
		ActivityEvent activityEvent = GetEvent<ActivityEvent>();

		// The activity type enum is passed as its integer value.
		_activityModel.SetActivityDone((int) activityEvent.activityType);
		_parameters["activity_id"] = activityEvent.activityId.ToString();
		_parameters["map"] = activityEvent.mapId.ToString();
	}

	public override void Reset()
	{
	}
}
