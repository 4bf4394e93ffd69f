/*
 * Marks an activity as visible. It adds the activity id to the scene's ActivityModel, sends the
 * activity and map ids to the server to store the visibility, and then broadcasts the same event
 * on down.
 */
using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;

public class SetVisibleActivityController : AbstractController
{
	private Dictionary<string, string> _parameters = new Dictionary<string, string>();
	private NetworkService _networkService;
	private UserModel _userModel;
	private MapModel _mapModel;
	private ActivityModel _activityModel;

	public SetVisibleActivityController() : base()
	{
	}

	public override void CreationComplete()
	{
		_mapModel = GetModel<MapModel>();
		_userModel = GetModel<UserModel>();
		_activityModel = GetDuplicate<ActivityModel>(_mapModel.sceneId);
		_networkService = GetService<NetworkService>();
	}

	public override void Execute()
	{
		ActivityEvent activityEvent = GetEvent<ActivityEvent>();
		_parameters["activity_id"] = activityEvent.activityId.ToString();
		_parameters["map"] = activityEvent.mapId.ToString();

		// The local model is updated before the request is sent and does not wait for a response.
		_activityModel.visibleActivity.Add(activityEvent.activityId);

		// No success handler is passed, so nothing here reacts to the server's answer.
		_networkService.SendRequest(NetworkRouteName.PLAYER_ACTIVITYVISIBILITY_STORE, new object[] { _userModel.playerId }, _parameters);
		Dispatcher.BroadcastDown(evt);
	}

	public override void Reset()
	{
	}
}
