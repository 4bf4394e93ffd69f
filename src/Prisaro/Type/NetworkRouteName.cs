namespace Prisaro.Type
{
	/// <summary>
	/// The names of the game server's routes; the route file gives each its verb and url. GAME_FIRSTCONNECTION
	/// (sign-in: the player of a federated id, made on its first connection) has no sender in the first commit,
	/// whose connect controller is missing; its url is the one NetworkHttpService gives the first connection.
	/// DEBUG_LOG (a line of the game's log, sent by DebugLogOnServerController) has no route of its own in the
	/// first commit either.
	/// </summary>
	public enum NetworkRouteName
	{
		ASSETBUNDLE_INDEX,
		ASSETBUNDLE_URL,
		GAME_FIRSTCONNECTION,
		GAME_FACEBOOK,
		GAME_CUSTOMIZE,
		PLAYER_UPDATE,
		PLAYER_METRICS_UPDATE,
		PLAYER_ITEM_INDEX,
		PLAYER_COMPLETESETS,
		PLAYER_CUSTOMIZATION_UPDATE,
		PLAYER_ACTIVITYVISIBILITY_STORE,
		PLAYER_CHALLENGE_SCORE_UPDATE,
		PLAYER_CHALLENGE_TIMER_UPDATE,
		PLAYER_CHALLENGE_TIMER_SKIP,
		HORSE_UPDATE,
		HORSE_CUSTOMIZATION_UPDATE,
		HORSE_TRAINING,
		HORSE_TRAINING_SKIP,
		TRAINER_PURCHASE,
		SHOP_INDEX,
		SHOP_CYCLIC_INDEX,
		SHOP_VIDEO_SHOWN,
		DAILY_VIDEO_SHOWN,
		DAILY_REWARD_CLAIM,
		CROSS_REWARD_INDEX,
		CROSS_REWARD_CLAIM,
		GIFT_INDEX,
		GIFT_TAKE,
		GIFT_DISCARD,
		GIFT_OPTIONS,
		GIFT_SEND,
		SHOPITEM_PURCHASE,
		SHOPITEM_PURCHASECYCLIC,
		SHOPITEM_PURCHASETIMEDPACK,
		SHOPITEM_GETTIMEDPACK,
		SHOPITEM_REFRESH,
		SHOPITEM_UNLOCK,
		DEBUG_LOG
	}
}
