using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Ownion.Type;
using Ownion.Event;
using UIManager.InputSystem;
using Ownion.Mediator;
using Prisaro.Type.Enum;
using Prisaro.Event;
using Prisaro.Service;
using Prisaro.Model;
using System.Diagnostics.Contracts;

namespace Prisaro.Mediator {
  
	[UnityEngine.AddComponentMenu("Scripts/Prisaro/Mediator/GUI/ScratchTicketTilesMediator")]
  public class ScratchTicketTilesMediator : AbstractMediator {
		#region Public Properties

		static readonly int CONTROL_TEXTURE_SIZE = 64;

		#endregion


		#region Inspector Fields

		[SerializeField] private HorizontalOrVerticalLayoutGroup _ticketImagesLayout;
		[SerializeField] private List<Image> _ticketImages;
		[SerializeField] private List<Material> _ticketMaterials;

		[SerializeField] private List<Texture2D> _goldenScratchableBackgroundTextures;

		[SerializeField] private Texture2D _goldenBackgroundTexture;

		[SerializeField] private List<Texture2D> _silverScratchableBackgroundTextures;

		[SerializeField] private Texture2D _silverBackgroundTexture;

		[SerializeField] private Sprite _horseSaphirMaskSprite;
		[SerializeField] private Sprite _horseGoldenMaskSprite;
		[SerializeField] private Sprite _horseWoodMaskSprite;
		[SerializeField] private Sprite _horseShoeSprite;

		[SerializeField] private Texture2D _scratchKernel;

		[SerializeField, Range(0f, 1f)] private float _completionThreshold = 0.5f;
		[SerializeField] private AnimationCurve _symbolAnimationCurve = new AnimationCurve();

		#endregion

		#region Private Members

		private UpdateService _updateService;

		private Dictionary<ScratchTicketSymbolType, Color[]> _cachedSymbolPixels = new Dictionary<ScratchTicketSymbolType, Color[]>();

		private Color[]		_whitePixels;

		private List<Texture2D> _ticketControlTextures = new List<Texture2D>();
		private List<Texture2D> _ticketSymbolTextures = new List<Texture2D>();

		private int _inputZoneId = -1;
		private Vector2 _size = Vector2.zero;

		private RectOffset _padding;
		private int _spacing;

		private Color[] _scratchKernelPixels;

		private bool	_isGolden;

		private bool[]	_controlScratched;
		private bool	_controlTexturesDirty;

		private float[] _elapsedTimes;

		private bool _isInitialized;

		private Timer _timer = new Timer(1f, true);

		#endregion


		#region Initialization

		public override void Initialize() {
			_updateService = GetService<UpdateService>();

			StartCoroutine(LateInitialize());
		}

		public IEnumerator LateInitialize() {
			yield return new WaitForEndOfFrame();

			// Get the scratch kernel's pixels for future use
			_scratchKernelPixels = _scratchKernel.GetPixels();

			// Register an input zone to handle scratching
			_inputZoneId = InputZoneIdProvider.GetNextInputZoneId();

			// Handle the tickets layout
			RectTransform rectTransform = (RectTransform) _ticketImagesLayout.transform;

			_size.x = rectTransform.rect.size.x * rectTransform.lossyScale.x;
			_size.y = rectTransform.rect.size.y * rectTransform.lossyScale.y;

			_padding = new RectOffset(
				(int)(_ticketImagesLayout.padding.left   * rectTransform.lossyScale.x),
				(int)(_ticketImagesLayout.padding.right  * rectTransform.lossyScale.x),
				(int)(_ticketImagesLayout.padding.top    * rectTransform.lossyScale.y),
				(int)(_ticketImagesLayout.padding.bottom * rectTransform.lossyScale.y)
			);

			_spacing = (int)(_ticketImagesLayout.spacing * rectTransform.lossyScale.x);

			// Add the tickets as a rect shape in the input zone
			InputZone inputZone = InputEngine.instance.RegisterInputZone(
				_inputZoneId,
				new UIManager.Shape.RectShape(rectTransform.position.x, rectTransform.position.y, _size.x, _size.y),
				ZoneCaptureType.STATE, true, 0);

			inputZone.inputPressed.Bind(OnInputPressed);
			inputZone.inputMoved.Bind(OnInputMoved);
			inputZone.inputReleased.Bind(OnInputReleased);

			if (!_isInitialized) {
				// Disable the zone at startup because we only want the player to be able to scratch the ticket when we've configurated it
				InputEngine.instance.DisableInputZone(_inputZoneId);
			}
		}


		public override void Destroy() {
			InputZone inputZone = InputEngine.instance.GetInputZone(_inputZoneId);
			if (inputZone != null) {
				inputZone.inputPressed.Unbind(OnInputPressed);
				inputZone.inputMoved.Unbind(OnInputMoved);
				inputZone.inputReleased.Unbind(OnInputReleased);

				InputEngine.instance.DeleteInputZone(_inputZoneId);
			}

			if (_updateService != null) {
				if (_updateService.updated.HasCallback(OnUpdate))
					_updateService.updated.Unbind(OnUpdate);
			}
		}

		#endregion


		#region Public Methods

		public void InitializeTiles(bool isGolden, List<ScratchTicketSymbolType> symbolCombination) {
			_isGolden = isGolden;

			if (_whitePixels == null) {
				int numPixels = CONTROL_TEXTURE_SIZE * CONTROL_TEXTURE_SIZE;
				_whitePixels = new Color[numPixels];

				for (int i = 0; i < numPixels; ++i) {
					_whitePixels[i] = Color.white;
				}
			}

			_controlTexturesDirty = false;

			// Reset the control textures
			_controlScratched = new bool[_ticketImages.Count];
			_elapsedTimes = new float[_ticketImages.Count];

			_ticketControlTextures.Clear();
			_ticketSymbolTextures.Clear();

			Color[] symbolPixels = null;

			for (int i = 0; i < _ticketImages.Count; ++i) {
				_controlScratched[i] = false;
				_elapsedTimes[i] = 1f;

				Texture2D controlTexture = new Texture2D(CONTROL_TEXTURE_SIZE, CONTROL_TEXTURE_SIZE, TextureFormat.ARGB32, false);
				controlTexture.wrapMode = TextureWrapMode.Clamp;
				controlTexture.filterMode = FilterMode.Point;
				controlTexture.SetPixels(_whitePixels);
				controlTexture.Apply();

				_ticketControlTextures.Add(controlTexture);

				Texture2D symbolTexture = new Texture2D(256, 256, TextureFormat.ARGB32, false);
				symbolTexture.wrapMode = TextureWrapMode.Clamp;
				symbolPixels = GetScratchTicketSymbolPixels(symbolCombination[i]);
				symbolTexture.SetPixels(symbolPixels);
				symbolTexture.Apply();

				_ticketSymbolTextures.Add(symbolTexture);

				_ticketImages[i].material = new Material(_ticketMaterials[i]);
				_ticketImages[i].material.SetTexture(ShaderModel.SCRATCH_TICKET_BACKGROUND, isGolden ? _goldenBackgroundTexture : _silverBackgroundTexture);
				_ticketImages[i].material.SetTextureScale(ShaderModel.SCRATCH_TICKET_SYMBOL, Vector2.one);
				_ticketImages[i].material.SetTextureOffset(ShaderModel.SCRATCH_TICKET_SYMBOL, Vector2.zero);
				_ticketImages[i].material.SetTexture(ShaderModel.SCRATCH_TICKET_SYMBOL, _ticketSymbolTextures[i]);
				_ticketImages[i].material.SetTexture(ShaderModel.SCRATCH_TICKET_FOREGROUND, isGolden ? _goldenScratchableBackgroundTextures[i] : _silverScratchableBackgroundTextures[i]);
				_ticketImages[i].material.SetTexture(ShaderModel.SCRATCH_TICKET_CONTROL, _ticketControlTextures[i]);
			}

			_isInitialized = true;

			if (_inputZoneId != -1) {
				InputEngine.instance.EnableInputZone(_inputZoneId);
			}
		}

		#endregion


		#region Private Methods

		private Color[] GetScratchTicketSymbolPixels(ScratchTicketSymbolType symbolType) {
			if (_cachedSymbolPixels.ContainsKey(symbolType)) {
				return _cachedSymbolPixels[symbolType];
			}

			Sprite symbol = null;
			switch (symbolType) {
				case ScratchTicketSymbolType.SAPHIR_MASK:
					symbol = _horseSaphirMaskSprite;
					break;
				case ScratchTicketSymbolType.GOLD_MASK:
					symbol = _horseGoldenMaskSprite;
					break;
				case ScratchTicketSymbolType.WOOD_MASK:
					symbol = _horseWoodMaskSprite;
					break;
				case ScratchTicketSymbolType.HORSE_SHOE:
					symbol = _horseShoeSprite;
					break;
			}

			Color[] symbolPixels = symbol.texture.GetPixels(0, 0, 256, 256);
			_cachedSymbolPixels.Add(symbolType, symbolPixels);

			return symbolPixels;
		}


		private void OnUpdate(float deltaTime) {
			for (int i = 0; i < _ticketImages.Count; ++i) {
				if (_elapsedTimes[i] < 1f) {
					_elapsedTimes[i] += Time.deltaTime;

					float tileScale = _symbolAnimationCurve.Evaluate(_elapsedTimes[i]);
					float offset = (1f - tileScale) * 0.5f;

					_ticketImages[i].material.SetTextureScale(ShaderModel.SCRATCH_TICKET_SYMBOL, Vector2.one * tileScale);
					_ticketImages[i].material.SetTextureOffset(ShaderModel.SCRATCH_TICKET_SYMBOL, Vector2.one * offset);

					if (_elapsedTimes[i] >= 1f) {
						// We're reaching the end of the last symbol animation, reset the texture scale and offset to normal
						_ticketImages[i].material.SetTextureScale(ShaderModel.SCRATCH_TICKET_SYMBOL, Vector2.one);
						_ticketImages[i].material.SetTextureOffset(ShaderModel.SCRATCH_TICKET_SYMBOL, Vector2.zero);

						// We have to check this, because otherwise we might dispatch the event multiple times because the update method could be busy finishing animations
						if (!IsAtLeastOneSymbolAnimationStarted()) {
							// We did the last animation, and then disable the update
							_updateService.updated.Unbind(OnUpdate);

							// Only the last symbol animation will fire the scratch ticket event
							if (AreAllControlsScratched()) {
								Dispatcher.Dispatch(new ScratchTicketEvent(ScratchTicketEvent.SCRATCHED, _isGolden, false, null));
							}
						}
					}
				}
			}
		}


		#region Input Management

		private void OnInputPressed(Vector2 coord) {
			if (!_timer.ticked.HasCallback(OnTimerTicked)) {
				_timer.ticked.Bind(OnTimerTicked);
			}

			_timer.Start();
		}


		private void OnInputMoved(Vector2 coord) {
			// Input moved gives us the local position of the input on screen
			int x = (int)(coord.x - _ticketImagesLayout.transform.position.x);
			int y = (int)(coord.y - _ticketImagesLayout.transform.position.y);
			if (y > _padding.bottom && y < _size.y - _padding.top && x > _padding.left && x < _size.x - _padding.left) {
				int controlSize = (int)((_size.x - _padding.left - _padding.right - (_ticketImages.Count - 1) * _spacing) / 3f);

				// Find which control texture we're scratching now
				for (int i = 0; i < _ticketImages.Count; ++i) {
					if (x > _padding.left + i * (controlSize + _spacing) && x < _padding.left + (i + 1) * controlSize + i * _spacing) {
						Scratch(x, y, i);
						break;
					}
				}
			}
		}


		private void OnInputReleased(bool bob) {
			if (_timer.ticked.HasCallback(OnTimerTicked)) {
				_timer.ticked.Unbind(OnTimerTicked);
			}

			_timer.Stop();

			CheckControlTextureCompletion();
		}


		private void OnTimerTicked(Timer timer) {
			if (_controlTexturesDirty) {
				CheckControlTextureCompletion();
			}
		}

		#endregion


		#region Scratch Management

		private void Scratch(int x, int y, int controlIdx) {
			int controlSize = (int)((_size.x - _padding.left - _padding.right - (_ticketControlTextures.Count - 1) * _spacing) / 3f);
			int smallestSize = (int)(_size.y - _padding.top - _padding.bottom);

			// We have to take the padding and spacing into account when doing the calculations
			x -= _padding.left + controlIdx * (controlSize + _spacing);
			// The screen position inputs are taken from the bottom to the top for consistency.
			y -= _padding.bottom;

			// We have our local input position, and now we'll base the calculation on the texture size, since this is our final support for masking
			int texX = (int)(((float)x / (float)controlSize) * CONTROL_TEXTURE_SIZE);
			int texY = (int)(((float)y / (float)smallestSize) * CONTROL_TEXTURE_SIZE);

			int offset = (int)(_scratchKernel.width * 0.5f);

			// With a kernel applied to the current pixel, we're still fully contained in our texture.
			if (texX > offset && texX < CONTROL_TEXTURE_SIZE - offset && texY > offset && texY < CONTROL_TEXTURE_SIZE - offset) {
				// We're fully within the bounds of the texture, and we're able to scratch using the whole kernel
				Color[] pixels = _ticketControlTextures[controlIdx].GetPixels(texX - offset, texY - offset, _scratchKernel.width, _scratchKernel.height);
				
				for (int i = 0; i < _scratchKernel.width * _scratchKernel.height; ++i) {
					// The ones pixels are at 0, and the rest are numbers going up to 1. Thus we clamp the pixels to make sure the ones stay at 0
					pixels[i].r = Mathf.Max(0f, pixels[i].r - (_scratchKernelPixels[i].r * _scratchKernelPixels[i].a));
				}

				_ticketControlTextures[controlIdx].SetPixels(texX - offset, texY - offset, _scratchKernel.width, _scratchKernel.height, pixels);
			} else {
				// Yeah, so, the calculation we're doing here is to make sure that we don't go out of bounds, and we only pick as many pixels ass VALID.
				// The rest is black, since Color.black is (0, 0, 0, 1) in RGBA a.k.a (0, 0, 0, 255), and we use it to subtract pixels.
				int x0 = texX - offset;
				int y0 = texY - offset;

				int w = _scratchKernel.width;
				int h = _scratchKernel.height;

				int kernelX0 = 0;
				int kernelY0 = 0;

				if (texX <= offset) {
					w = _scratchKernel.width - (offset - texX);
					x0 = 0;

					kernelX0 = offset - texX;
				} else if (texX >= CONTROL_TEXTURE_SIZE - offset) {
					w = offset + (CONTROL_TEXTURE_SIZE - texX);
					x0 = CONTROL_TEXTURE_SIZE - w;

					kernelX0 = 0;
				}

				if (texY <= offset) {
					h = _scratchKernel.height - (offset - texY);
					y0 = 0;

					kernelY0 = offset - texY;
				} else if (texY >= CONTROL_TEXTURE_SIZE - offset) {
					h = offset + (CONTROL_TEXTURE_SIZE - texY);
					y0 = CONTROL_TEXTURE_SIZE - h;

					kernelY0 = 0;
				}

				Color[] pixels = _ticketControlTextures[controlIdx].GetPixels(x0, y0, w, h);
				Color mixedControlPixel = Color.black;

				for (int j = 0; j < w; ++j) {
					for (int k = 0; k < h; ++k) {
						mixedControlPixel = _scratchKernel.GetPixel(kernelX0 + j, kernelY0 + k);

						pixels[k * w + j].r = Mathf.Max(0f, pixels[k * w + j].r - (mixedControlPixel.r * mixedControlPixel.a));
					}
				}

				_ticketControlTextures[controlIdx].SetPixels(x0, y0, w, h, pixels);
			}

			_ticketControlTextures[controlIdx].Apply();
			_ticketImages[controlIdx].material.SetTexture(ShaderModel.SCRATCH_TICKET_CONTROL, _ticketControlTextures[controlIdx]);

			_controlTexturesDirty = true;
		}


		private void CheckControlTextureCompletion() {
			_controlTexturesDirty = false;

			Color pixel = Color.white;
			int blackPixels = 0;

			for (int i = 0; i < _ticketImages.Count; ++i) {
				// If a ticket has not been scratched yet
				if (!_controlScratched[i]) {
					blackPixels = 0;

					for (int x = 0; x < CONTROL_TEXTURE_SIZE; ++x) {
						for (int y = 0; y < CONTROL_TEXTURE_SIZE; ++y) {
							pixel = _ticketControlTextures[i].GetPixel(x, y);

							if (pixel.r < 0.5f) {
								++blackPixels;
							}
						}
					}

					if (((float)blackPixels / (float)(CONTROL_TEXTURE_SIZE * CONTROL_TEXTURE_SIZE)) >= _completionThreshold) {
						_controlScratched[i] = true;
						// We cannot start the animation if all controls have been scratched, since it means the symbol animations of the other
						// textures will be interrupted by updating the symbol texture scale. We also don't bother when the timer has ticked
						// without this condition since the input zone has already been disabled so we'll only fall in this condition after
						// the player has scratched all three tiles.
						if (!AreAllControlsScratched()) {
							StartSymbolAnimation(i);
						}
					}
				}
			}

			if (AreAllControlsScratched()) {
				// Unbind the callback when it's been ticked
				if (_timer.ticked.HasCallback(OnTimerTicked)) {
					_timer.ticked.Unbind(OnTimerTicked);
				}

				_timer.Stop();

				// Disable the zone only when all are scratched
				InputEngine.instance.DisableInputZone(_inputZoneId);

				// Trigger all symbol animations at once
				for (int i = 0; i < _ticketImages.Count; ++i) {
					StartSymbolAnimation(i);
				}
			}
		}


		private bool AreAllControlsScratched() {
			for (int i = 0; i < _ticketImages.Count; ++i) {
				if (!_controlScratched[i]) {
					return false;
				}
			}

			return true;
		}

		#endregion

		private void StartSymbolAnimation(int controlIdx) {
			if (!_updateService.updated.HasCallback(OnUpdate)) {
				_updateService.updated.Bind(OnUpdate);
			}

			_elapsedTimes[controlIdx] = 0f;
		}


		private bool IsAtLeastOneSymbolAnimationStarted() {
			for (int i = 0; i < _ticketImages.Count; ++i) {
				if (_elapsedTimes[i] < 1f) {
					return true;
				}
			}

			return false;
		}
		#endregion
	}
  
}
