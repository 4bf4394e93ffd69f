/*
 * Schedules short wind trail effects among child WindTrailFxMediator components. One frame after
 * Initialize, it collects the children and deactivates them. It then builds _windStrength random
 * trigger times within a minute, sorted, and as many random child indexes. Each update advances a
 * timer; when the timer passes the next time, that time cycles to the back of its queue and the
 * next child index may start a trail, which reports back through OnWindTrailEnded.
 * SetActive(false) stops new trails and unbinds the update only once no trail is playing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Ownion.Mediator;
using Prisaro.Service;
using Prisaro.Model;

namespace Prisaro.Mediator
{
	[AddComponentMenu("Scripts/Prisaro/Mediator/Fx/WindTrailGroupFxMediator")]
    public class WindTrailGroupFxMediator : AbstractMediator
    {
        [SerializeField]
        private bool _updateWindTrailPositions;
        /// <summary>
        /// Largest number of trails allowed to play at once.
        /// </summary>
        [SerializeField]
        private int _windTrailMax = 2;
        /// <summary>
        /// Number of trigger times, and of random child indexes, in each cycle.
        /// </summary>
        [SerializeField]
        private int _windStrength = 10;
        private List<WindTrailFxMediator> _windTrailFxMediators = new List<WindTrailFxMediator>();
        private List<int> _windTrailsPlayingIndexes = new List<int>();
        private Queue<int> _windTrailIndexes = new Queue<int>();
        private UpdateService _updateService;
        private Queue<float> _timings;
        private float _elapsedTime;
        private int _timingCpt;
        private bool _isActive = true;

        public override void Initialize()
        {
            StartCoroutine(LateInitialize());
        }

        private IEnumerator LateInitialize()
        {
            yield return null;
            _windTrailFxMediators = new List<WindTrailFxMediator>(GetComponentsInChildren<WindTrailFxMediator>(true));
            for (int i = 0; i < _windTrailFxMediators.Count; i++)
            {
                // Children start hidden and hold a reference back to this group so they can call
                // OnWindTrailEnded.
                _windTrailFxMediators[i].SetActive(false);
                _windTrailFxMediators[i].group = this;
                _windTrailFxMediators[i].updatePositions = _updateWindTrailPositions;
            }

            List<float> timings = new List<float>();
            List<int> indexes = new List<int>();
            for (int i = 0; i < _windStrength; i++)
            {
                // Trigger times are seconds within the cycle, from 0 to 59.9, matching the
                // Time.deltaTime accumulated in OnUpdate.
                timings.Add(Random.Range(0f, 59.9f));
                indexes.Add(Random.Range(0, _windTrailFxMediators.Count));
            }
            // Only the times are sorted, so they come out in ascending order while the index order
            // stays random.
            timings.Sort();
            _timings = new Queue<float>(timings);
            _windTrailIndexes = new Queue<int>(indexes);

            _updateService = GetService<UpdateService>();
            // SetActive(false) may have run before this coroutine; in that case the update stays
            // unbound.
            if (_isActive)
            {
                _updateService.updated.Bind(OnUpdate);
            }
        }

        public override void Destroy()
        {
            if (_updateService != null)
            {
                if (_updateService.updated.HasCallback(OnUpdate))
                {
                    _updateService.updated.Unbind(OnUpdate);
                }
            }
        }

        public void SetActive(bool active)
        {
            _isActive = active;

            if (_updateService != null)
            {
                if (_isActive)
                {
                    if (!_updateService.updated.HasCallback(OnUpdate))
                    {
                        _updateService.updated.Bind(OnUpdate);
                    }
                }
                else
                {
                    if (_windTrailsPlayingIndexes.Count == 0)
                    {
                        if (_updateService.updated.HasCallback(OnUpdate))
                        {
                            _updateService.updated.Unbind(OnUpdate);
                        }
                    }
                }
            }
            
        }

        private void OnUpdate(float deltaTime)
        {
            _elapsedTime += Time.deltaTime;

            // For example, with times 5, 20 and 40: at 5 s the first fires and moves to the back.
            // After the third fires, _timingCpt reaches 3, since the queue count never changes.
            // The timer and counter then reset, and the cycle starts again at 5.
            if (_elapsedTime >= _timings.Peek())
            {
                _timingCpt++;
                float timing = _timings.Dequeue();
                _timings.Enqueue(timing);
                // A trail starts only while active, below the limit and when the next index is not
                // already playing. Otherwise the index queue is not advanced, so the same index is
                // tried at the next trigger.
                if(_isActive && _windTrailsPlayingIndexes.Count < _windTrailMax && _windTrailsPlayingIndexes.IndexOf(_windTrailIndexes.Peek()) == -1)
                {
                    int index = _windTrailIndexes.Dequeue();
                    _windTrailIndexes.Enqueue(index);
                    _windTrailsPlayingIndexes.Add(index);
                    _windTrailFxMediators[index].SetActive(true);
                }

                if (_timingCpt >= _timings.Count)
                {
                    _timingCpt = 0;
                    _elapsedTime = 0f;
                }
            }
        }

        /// <summary>
        /// Called by a child when its trail ends; it hides the child and frees its playing slot so
        /// the limit check in OnUpdate allows a new trail.
        /// </summary>
        public void OnWindTrailEnded(WindTrailFxMediator windTrailFxMediator)
        {
            int deletedIdx = -1;

            for (int i = 0; i < _windTrailsPlayingIndexes.Count; i++)
            {
                if (_windTrailFxMediators[_windTrailsPlayingIndexes[i]] == windTrailFxMediator)
                {
                    windTrailFxMediator.SetActive(false);
                    deletedIdx = i;
                    break;
                }
            }

            if (deletedIdx != -1)
            {
                _windTrailsPlayingIndexes.RemoveAt(deletedIdx);
            }

            // Finishes a pending SetActive(false): the update is unbound once the last playing
            // trail has ended.
            if (!_isActive)
            {
                if (_windTrailsPlayingIndexes.Count == 0)
                {
                    if (_updateService.updated.HasCallback(OnUpdate))
                    {
                        _updateService.updated.Unbind(OnUpdate);
                    }
                }
            }
        }

        /// <summary>
        /// Reading lineRenderer.material gives each renderer its own material instance, so the
        /// alpha change applies per child and keeps each colour's RGB.
        /// </summary>
        public void UpdateAlpha(float alpha)
        {
            Color color = Color.white;
            for (int i = 0; i < _windTrailFxMediators.Count; i++)
            {
                color = _windTrailFxMediators[i].lineRenderer.material.color;
                color.a = alpha;
                _windTrailFxMediators[i].lineRenderer.material.color = color;
            }
        }

        public void UpdateSpeed(float speed)
        {
            for (int i = 0; i < _windTrailFxMediators.Count; i++)
            {
                // Sets the shader's wind speed property on every child's material.
                _windTrailFxMediators[i].lineRenderer.material.SetFloat(ShaderModel.WIND_SPEED, speed);
            }
        }

        /// <summary>
        /// A lower limit only blocks new trails; trails already playing run until they end.
        /// </summary>
        public void UpdateTrailMax(int trailMax)
        {
            _windTrailMax = trailMax;
        }
    }
}
