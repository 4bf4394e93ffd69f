/*
 * Builds one camera agent per cut scene listed in the map model and switches the application state
 * around their playback. ModelsReady runs after Initialize has requested the map and player
 * models; for each entry it instantiates the camera template, gives the agent body, cut-scene,
 * reactive, and blackboard modules, stores it in the map model by uid, and registers it with the
 * player environment. A started cut scene switches the state to CUT_SCENE. A terminated one
 * returns to IN_GAME at once, or waits until the agent's blackboard "LockCamera" flag turns false.
 */
using Avocadow.AI.Core;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.AI.Core.Msa.Module.Reactive;
using Avocadow.Type;
using Prisaro.AiScript;
using Prisaro.Event;
using Prisaro.Model;
using Ownion.Event;
using Ownion.Mediator;
using QuestTool.CutScenes;
using System.Collections.Generic;
using UnityEngine;

namespace Prisaro.Mediator
{
    public class CutSceneContainerMediator : AbstractMediator
    {
        MapModel _mapModel;
        PlayerModel _playerModel;

        public GameObject _cameraTemplate;

        /// <summary>
        /// Keeps every agent this mediator creates.
        /// </summary>
        List<Agent> _agents = new List<Agent>();

        /// <summary>
        /// The blackboard whose "LockCamera" flag is being watched after a cut scene ended. It is
        /// null until the first locked termination.
        /// </summary>
        BlackboardModule _currentWaiting;

        public override void Initialize()
        {
            _mapModel = WaitModel<MapModel>();
            _playerModel = WaitModel<PlayerModel>();
        }

        public override void ModelsReady()
        {
            // Each cut scene must have at least one key, because the first key gives both the
            // start pose of the camera object and the initial pose of the body.
            for (int i = 0; i < _mapModel.cutSceneRawData.Count; i++)
            {
                CutSceneData data = _mapModel.cutSceneRawData[i];

                GameObject irlObje = Instantiate(_cameraTemplate);

                Agent agent = new Agent();

                Avocadow.Type.Body bodyType = new Avocadow.Type.Body();

                Avocadow.Type.CutScene cs = data.cutScene;

                bodyType.boundingSphereRadius = 1f;


                // Parenting to this mediator groups all cut-scene cameras under one transform.
                irlObje.transform.SetParent(transform);

                irlObje.name = data.name;

                irlObje.transform.position = cs.cutSceneKeys[0].position;
                irlObje.transform.rotation = cs.cutSceneKeys[0].rotation;

                agent.actor = new Actor(irlObje, new Avocadow.Type.Engine());

                agent.AddModule<BodyModule>(new BodyModule(cs.cutSceneKeys[0].position, cs.cutSceneKeys[0].rotation, bodyType));

                agent.AddModule<CutSceneModule>(new CutSceneModule(cs));

                //add cutsceneBehaviour
                agent.AddModule<ReactiveModule>(new ReactiveModule().AddBehavior(new CutSceneBehaviour(cs.interpolatePosition)));


                agent.AddModule<BlackboardModule>(new BlackboardModule());

                // Add agent to model
                _mapModel.cutScene[(int)data.uid] = agent;

                // Binding happens after the agent is stored, so a handler can reach the agent
                // through the model.
                agent.GetModule<CutSceneModule>().cutSceneStarted.Bind(CutSceneStartedHandler);
                agent.GetModule<CutSceneModule>().cutSceneTerminate.Bind(CutSceneTerminateHandler);


                _playerModel.environment.AddAgent(agent);
                _agents.Add(agent);
            }
        }


        private void CutSceneStartedHandler(CutSceneModule module)
        {
            Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.CUT_SCENE));
        }

        private void CutSceneTerminateHandler(CutSceneModule module)
        {

            // The blackboard comes from the agent that owns the ended module, so each cut scene is
            // judged by its own flag.
            BlackboardModule board = module.Owner.GetModule<BlackboardModule>();

            if (board.data.Get<bool>("LockCamera"))
            {
                // Only one board is watched at a time; it stays stored after the wait ends.
                _currentWaiting = board;
                //wait until value change
                board.data.dataChanged.Bind(DataChangedHandler);
            }
            else
            {
                Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.IN_GAME));
            }
        }


        /// <summary>
        /// Runs on every blackboard change, whatever the key. It finishes only once "LockCamera"
        /// reads false, then unbinds itself so that later changes dispatch nothing.
        /// </summary>
        private void DataChangedHandler(string res)
        {
            if (!_currentWaiting.data.Get<bool>("LockCamera"))
            {

                _currentWaiting.data.dataChanged.Unbind(DataChangedHandler);

                Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.IN_GAME));
            }
        }
    }
}
