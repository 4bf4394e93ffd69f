/*
 * Plays a sprite-sheet animation by writing the grid size and a frame index into the renderer's
 * material at a fixed rate driven by the update service. Initialize binds OnUpdate only when both
 * grid counts are positive, and Destroy unbinds it.
 */
using Prisaro.Model;
using Prisaro.Service;
using Ownion.Mediator;
using UnityEngine;

namespace Prisaro.Mediator
{
    [RequireComponent(typeof(Renderer))]
    public class SpriteSheetMediator : AbstractMediator
    {
        [SerializeField]
        private int _lineCount;

        [SerializeField]
        private int _columnCount;

        [SerializeField]
        private int _framePerSecond;

        private UpdateService _updateService;
        private Renderer _spritesheetRenderer;

        /// <summary>
        /// Default interval of about 30 frames per second; it is replaced in Initialize whenever
        /// the grid is valid.
        /// </summary>
        private float _threshold = 0.0333f;
        private float _elapsedTime = 0;
        private int _currentFrame = 0;

        public override void Initialize()
        {
            _spritesheetRenderer = GetComponent<Renderer>();
            _updateService = GetService<UpdateService>();

            if (_columnCount > 0 && _lineCount > 0)
            {
                // For example, 12 frames per second gives 0.0833 seconds per frame; with 0 the
                // float division yields infinity and the frame never advances.
                _threshold = 1.0f / _framePerSecond;
                // Renderer.material gives this object its own material instance, so each sheet
                // animates independently.
                _spritesheetRenderer.material.SetVector(ShaderModel.SPRITESHEET_PROPERTIES, new Vector4(_columnCount, _lineCount, 0, 0));
                _spritesheetRenderer.material.SetInt(ShaderModel.SPRITESHEET_CURRENT_FRAME, 0);

                _updateService.updated.Bind(OnUpdate);
            }
        }

        public override void Destroy()
        {
            if(_updateService != null)
            {
                if (_updateService.updated.HasCallback(OnUpdate))
                {
                    _updateService.updated.Unbind(OnUpdate);
                }
            }
        }

        private void OnUpdate(float deltaTime)
        {
            // Accumulates Time.deltaTime rather than the deltaTime parameter.
            _elapsedTime += Time.deltaTime;
            if (_elapsedTime >= _threshold)
            {
                // The counter grows without being wrapped here.
                ++ _currentFrame;
                _spritesheetRenderer.material.SetVector(ShaderModel.SPRITESHEET_PROPERTIES, new Vector4(_columnCount, _lineCount, 0, 0));
                _spritesheetRenderer.material.SetInt(ShaderModel.SPRITESHEET_CURRENT_FRAME, _currentFrame);
                // Resetting to zero drops any remainder; for example, an elapsed time of 0.1
                // against 0.0833 discards 0.0167.
                _elapsedTime = 0;
            }
        }
    }
}
