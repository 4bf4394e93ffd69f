/*
 * Shows a treasure-map puzzle. For each map it instantiates title, order-number, piece and
 * treasure prefabs under fixed roots, then marks pieces and numbers as collected.
 * FillPuzzlePiecePopup rebuilds the prefabs whenever the map changes. If the show animation has
 * not finished, it stashes the counts for ShowPieces to apply when the animator leaves ShowState;
 * otherwise SetActiveContent runs at once. Navigation plays the Next and Previous transitions and
 * raises transitionOut when a slide-out state exits. A map flagged through completedMapId plays
 * the Completed animation, and entering that state reveals the treasure.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Signal;

namespace Prisaro.View
{
    public class PuzzlePiecePopup : StandardPopup
    {
        /// <summary>
        /// Indexed by map id. HasContentForMap checks titles, orders and contents against that id,
        /// and treasures and maps are read with the same id.
        /// </summary>
        public GameObject[] titles = new GameObject[0];
        public GameObject[] orders = new GameObject[0];
        public GameObject[] contents = new GameObject[0];
        public GameObject[] treasures = new GameObject[0];
        public Sprite[] maps = new Sprite[0];
        public GameObject rootTitle;
        public GameObject rootOrder;
        public GameObject rootContent;
        public GameObject rootTreasureCross;
        public Button navPrev;
        public Button navNext;
        public Button buy;
        public GameObject treasure;
        public Text puzzlePiecePrice;
        /// <summary>
        /// Background colour for collected order numbers; their text turns white at the same time.
        /// </summary>
        public Color colorForNumbers = Color.white;

        private Signal<bool> _transitionOut = new Signal<bool>();
        private List<GameObject> _pieces = new List<GameObject>();
        private List<GameObject> _numbers = new List<GameObject>();

        /// <summary>
        /// A piece waiting for its "Collected" animation, set when a forced fill reaches the newest
        /// collected piece.
        /// </summary>
        private GameObject _pieceCollected;

        /// <summary>
        /// -1 means no map has been built yet, so the first fill skips DestroyContent.
        /// </summary>
        private int _currentMapId = -1;
        /// <summary>
        /// When this equals the current map at the next SetActiveContent, the Completed animation
        /// plays once and the field resets to -1.
        /// </summary>
        private int _completedMapId = -1;
        /// <summary>
        /// These three hold the latest fill's arguments until ShowPieces applies them after the
        /// show animation.
        /// </summary>
        private int _numCollected;
        private int _numTotal;
        private bool _force;
        /// <summary>
        /// False from Hide until the show animation ends; while false, fills are stashed instead of
        /// applied.
        /// </summary>
        private bool _isPopupOpened;
        private bool _isPuzzleCompleted;

        public int currentMapId
        {
            get
            {
                return _currentMapId;
            }
        }

        public int completedMapId
        {
            get
            {
                return _completedMapId;
            }
            set
            {
                _completedMapId = value;
            }
        }

        public Signal<bool> transitionOut
        {
            get
            {
                return _transitionOut;
            }
        }

        public override void Start()
        {
            base.Start();

            // base.Start has already bound its own exit handler on this watcher, so both handlers
            // run on each state exit.
            _stateMachineWatcher.stateEnter.Bind(EnterTransitionInHandler);
            _stateMachineWatcher.stateExit.Bind(ExitTransitionInHandler);
        }

        public override void Destroy()
        {
            if (_stateMachineWatcher != null && _stateMachineWatcher.stateEnter.HasCallback(EnterTransitionInHandler))
            {
                _stateMachineWatcher.stateEnter.Unbind(EnterTransitionInHandler);
            }

            base.Destroy();
        }

        private void EnterTransitionInHandler(AnimatorStateInfo info)
        {
            // CompletedState turns the treasure on and HideState turns it off again.
            if (info.IsName("Base Layer.CompletedState"))
            {
                treasure.SetActive(true);
            }

            if (info.IsName("Base Layer.HideState"))
            {
                treasure.SetActive(false);
            }
        }

        private void ExitTransitionInHandler(AnimatorStateInfo info)
        {
            // Leaving a slide-out state raises transitionOut(true); leaving ShowState applies the
            // deferred piece state.
            if (info.IsName("Base Layer.TransitionOutLeft") || info.IsName("Base Layer.TransitionOutRight"))
            {
                _transitionOut.Execute(true);
            }
            else if (info.IsName("Base Layer.ShowState"))
            {
                ShowPieces();
            }
        }

        #region buy    
        public void ShowBuyButtonHandler()
        {
            buy.gameObject.SetActive(!_isPuzzleCompleted);
        }

        public void HideBuyButtonHandler()
        {
            buy.gameObject.SetActive(false);
        }
        #endregion

        #region pieces
        private void ShowPieces()
        {
            // Only the first ShowState exit after opening applies the stash, which is then cleared
            // so later exits don't replay it.
            if (!_isPopupOpened)
            {
                SetActiveContent(_numCollected, _numTotal, _force);
                _isPopupOpened = true;

                _numCollected = 0;
                _numTotal = 0;
                _force = false;
            }

            // SetActiveContent above ran while _isPopupOpened was still false, so its own check
            // skipped the pending piece and it is animated here instead.
            if (_pieceCollected != null)
            {
                ShowCollectedPiece();
            }
        }

        private void ShowCollectedPiece()
        {
            Animator animator = _pieceCollected.GetComponent<Animator>();

            animator.SetTrigger("Collected");

            _pieceCollected = null;
        }
        #endregion

        public override void Hide()
        {
            _isPopupOpened = false;

            _transitionOut.Dispose();

            base.Hide();
        }

        public void DestroyContent()
        {
            // The lists only reference children of the instances destroyed below, so they are
            // emptied together with them.
            _pieces.Clear();
            _numbers.Clear();

            // Each root holds the single instance placed there by FillPuzzlePiecePopup, at child
            // index 0.
            Transform titleInstance = rootTitle.transform.GetChild(0);
            Transform orderInstance = rootOrder.transform.GetChild(0);
            Transform contentInstance = rootContent.transform.GetChild(0);
            Transform treasureInstance = rootTreasureCross.transform.GetChild(0);

            if (titleInstance != null)
            {
                UnityEngine.Object.Destroy(titleInstance.gameObject);
                titleInstance = null;
            }

            if (orderInstance != null)
            {
                UnityEngine.Object.Destroy(orderInstance.gameObject);
                orderInstance = null;
            }

            if (contentInstance != null)
            {
                UnityEngine.Object.Destroy(contentInstance.gameObject);
                contentInstance = null;
            }

            if (treasureInstance != null)
            {
                UnityEngine.Object.Destroy(treasureInstance.gameObject);
                treasureInstance = null;
            }
        }

        public void FillPuzzlePiecePopup(int collected, int total, int mapId, bool force)
        {
            // The puzzle counts as complete when every piece is collected, for example 9 of 9.
            _isPuzzleCompleted = collected == total;

            if (_currentMapId != mapId)
            {
                if (_currentMapId != -1)
                {
                    DestroyContent();
                }

                _currentMapId = mapId;

                if (HasContentForMap(_currentMapId))
                {
                    GameObject titlePrefab = UnityEngine.Object.Instantiate(titles[mapId]);
                    GameObject orderPrefab = UnityEngine.Object.Instantiate(orders[mapId]);
                    GameObject contentPrefab = UnityEngine.Object.Instantiate(contents[mapId]);
                    GameObject treasurePrefab = UnityEngine.Object.Instantiate(treasures[mapId]);

                    titlePrefab.transform.SetParent(rootTitle.transform, false);
                    orderPrefab.transform.SetParent(rootOrder.transform, false);
                    contentPrefab.transform.SetParent(rootContent.transform, false);
                    treasurePrefab.transform.SetParent(rootTreasureCross.transform, false);
                    // The rename drops the "(Clone)" suffix that Instantiate adds.
                    treasurePrefab.name = "Treasure";

                    // Pieces and numbers are listed in child order, so piece i pairs with order
                    // number i in SetActiveContent.
                    foreach (Transform contentPieces in contentPrefab.transform)
                    {
                        _pieces.Add(contentPieces.gameObject);
                    }

                    foreach (Transform contentNumbers in orderPrefab.transform)
                    {
                        _numbers.Add(contentNumbers.gameObject);
                    }

                    // A completed puzzle shows the finished map sprite. A forced fill keeps the
                    // plain content so the newest piece can still animate.
                    if (_isPuzzleCompleted && !force)
                    {
                        contentPrefab.GetComponent<Image>().sprite = maps[mapId];
                    }
                }
            }

            // Until the show animation ends, values are stashed for ShowPieces; fills after that
            // update the view directly.
            if (!_isPopupOpened)
            {
                _numCollected = collected;
                _numTotal = total;
                _force = force;
            }
            else
            {
                SetActiveContent(collected, total, force);
            }
        }

        public void TriggerTransition(bool next)
        {
            if (next)
            {
                animator.SetTrigger("Next");
            }
            else
            {
                animator.SetTrigger("Previous");
            }
        }

        public int GetPreviousMap()
        {
            // Wraps around. From map 0 (or the initial -1) the result drops below zero, so with 3
            // maps it returns 2.
            int value = _currentMapId - 1;

            return (value >= 0) ? value : contents.Length - 1;
        }

        public int GetNextMap()
        {
            // Wraps to 0 once the next id has no content; with 3 maps, map 2 gives 0.
            int value = _currentMapId + 1;

            return (HasContentForMap(value)) ? value : 0;
        }

        private bool HasContentForMap(int mapId)
        {
            // Checks only the upper bound against contents, titles and orders.
            return (mapId < contents.Length && mapId < titles.Length && mapId < orders.Length);
        }

        private void SetActiveContent(int collected, int total, bool force)
        {
            // Example with collected = 3 and force = true: pieces 0 and 1 get "Show", piece 2
            // becomes _pieceCollected, and numbers 0 to 2 are coloured as collected. Pieces 3 and
            // onward stay as they are.
            for (int i = 0; i < _pieces.Count && i < _numbers.Count; i++)
            {
                bool collect = i < collected;

                if (_pieces[i] != null)
                {
                    if (force && (i + 1) == collected)
                    {
                        _pieceCollected = _pieces[i];
                    }
                    else if (collect)
                    {
                        // Once the puzzle is complete the full map sprite is shown, so pieces are
                        // re-shown only when forced.
                        if (!_isPuzzleCompleted || force)
                        {
                            Animator animator = _pieces[i].GetComponent<Animator>();

                            animator.SetTrigger("Show");
                        }
                    }
                }

                if (_numbers[i] != null)
                {
                    GameObject number = _numbers[i];

                    // Collected numbers get white text on colorForNumbers, and uncollected ones
                    // get black text on white.
                    number.GetComponentInChildren<Text>().color = (collect) ? Color.white : Color.black;
                    number.GetComponentInChildren<Image>().color = (collect) ? colorForNumbers : Color.white;
                }
            }

            // Only triggers here when the popup is already open; during ShowPieces the flag is
            // still false, and ShowPieces triggers it itself.
            if (_isPopupOpened && _pieceCollected != null)
            {
                ShowCollectedPiece();
            }

            // The treasure and buy button are hidden while the Completed animation plays; entering
            // CompletedState then turns the treasure back on.
            if (_completedMapId == _currentMapId)
            {
                _completedMapId = -1;
                treasure.SetActive(false);
                buy.gameObject.SetActive(false);
                animator.SetTrigger("Completed");
            }
            else
            {
                treasure.SetActive(_isPuzzleCompleted);
                buy.gameObject.SetActive(!_isPuzzleCompleted);
            }
        }
    }
}
