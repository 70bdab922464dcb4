/*
 * Turns a horizontal ScrollRect into a paged carousel. Start lays the content's children out one
 * screen width apart, records the content position for each page and wires the optional next and
 * previous buttons. The drag callbacks track each gesture; when it ends, the content either jumps
 * one page from where the drag began (a short, quick fast swipe) or heads for the nearest recorded
 * page. Update then eases the content toward that target every frame. CurrentScreen derives the
 * page index from the content offset, and ChangeBulletsInfo and UpdateButtonsState keep the
 * toggles and buttons matched to it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions {
    /// <summary>
    /// Snaps the content of a horizontal ScrollRect to its pages
    /// </summary>
    [RequireComponent(typeof(ScrollRect))]
    public class HorizontalScrollSnap : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IEndDragHandler, IDragHandler {
        private Transform _screensContainer;
        public bool UseFastSwipe = true;
        /// <summary>
        /// Minimum horizontal distance, in the content's local units, that a drag must cover to
        /// count as a fast swipe.
        /// </summary>
        public int FastSwipeThreshold = 100;
        /// <summary>
        /// Set while a drag is in progress so that Update counts frames in _fastSwipeCounter, which
        /// gives the drag's duration in frames.
        /// </summary>
        private bool _fastSwipeTimer;
        private int _fastSwipeCounter;
        private int _screens = 1; // if it is only a scroller, and not a snapper
        private int _startingScreen = 1; // default starting page = first screen

        /// <summary>
        /// Content localPosition recorded for each page in Start, indexed by page number; these are
        /// the only lerp targets.
        /// </summary>
        private List<Vector3> _positions;
        private ScrollRect _scroll_rect;
        private Vector3 _lerp_target;
        private bool _lerp;
        /// <summary>
        /// Horizontal extent of the content, read from offsetMax.x after DistributePages;
        /// CurrentScreen divides by it.
        /// </summary>
        private int _containerSize;
        /// <summary>
        /// Frame limit for a fast swipe: a drag lasting more than this many frames never counts as
        /// one.
        /// </summary>
        private int _fastSwipeTarget = 30;
        /// <summary>
        /// True until the first OnDrag of a gesture, which then reruns OnBeginDrag; OnEndDrag sets
        /// it back.
        /// </summary>
        private bool _startDrag = true;

		[Tooltip("The gameobject that contains toggles which suggest pagination. (optional)")]
		public GameObject Pagination;
		[Tooltip("Button to go to the next page. (optional)")]
		public Button NextButton;
		[Tooltip("Button to go to the previous page. (optional)")]
		public Button PrevButton;

        private Vector3 _startPosition = new Vector3{
            x = 0f,
            y = 0f,
            z = 0f
        };
        /// <summary>
        /// Page index captured at drag start; the swipe commands step from it rather than from the
        /// live position.
        /// </summary>
        private int _currentScreen;
        private bool fastSwipe = false; //to determine if a fast swipe was performed

        // Initialization
        private void Start() {
            Init();
            DistributePages();
            _screens = _screensContainer.childCount;

            _lerp = false;

            // Each page's content position is found by setting the normalized position to i/(n-1)
            // and reading back localPosition; with 3 pages that is 0, 0.5 and 1. This relies on
            // DistributePages having sized the content first.
            _positions = new List<Vector3>();
            if (_screens > 0) {
                for (var i = 0; i < _screens; i++) {
                    _scroll_rect.horizontalNormalizedPosition = i * 1f / Math.Max(1, _screens - 1);
                    _positions.Add(_screensContainer.localPosition);
                }
            }

            // With the default _startingScreen of 1 the normalized position is 0, the leftmost
            // page.
            _scroll_rect.horizontalNormalizedPosition = (_startingScreen - 1) * 1f / Math.Max(1, _screens - 1);

            _containerSize = (int) _screensContainer.gameObject.GetComponent<RectTransform>().offsetMax.x;

            ChangeBulletsInfo(CurrentScreen());
            UpdateButtonsState(CurrentScreen());

            if (NextButton) {
                NextButton.GetComponent<Button>().onClick.AddListener(() => {
                    NextScreen();
                });
            }

            if (PrevButton) {
                PrevButton.GetComponent<Button>().onClick.AddListener(() => {
                    PreviousScreen();
                });
            }
        }

        // PUBLIC INTERFACE
        public void NextScreen() {
            // Uses the live page from the content offset, so it works outside a drag; indicators
            // and buttons switch at once, before the motion finishes.
            if (CurrentScreen() < _screens - 1) {
                _lerp = true;
                _lerp_target = _positions[CurrentScreen() + 1];
                ChangeBulletsInfo(CurrentScreen() + 1);
                UpdateButtonsState(CurrentScreen() + 1);
            }
        }

        public void PreviousScreen() {
            if (CurrentScreen() > 0) {
                _lerp = true;
                _lerp_target = _positions[CurrentScreen() - 1];
                ChangeBulletsInfo(CurrentScreen() - 1);
                UpdateButtonsState(CurrentScreen() - 1);
            }
        }

        private void Update() {
            if (_lerp) {
                // Moving a fixed 5×unscaledDeltaTime fraction of the remaining gap each frame
                // gives an ease-out that keeps running when Time.timeScale is 0; at 60 fps about
                // 8% of the gap closes per frame.
                _screensContainer.localPosition = Vector3.Lerp(_screensContainer.localPosition, _lerp_target, 5f*Time.unscaledDeltaTime);

                // The lerp only approaches its target, so it stops once within 0.05 units.
                if ((Vector3.Distance(_screensContainer.localPosition, _lerp_target) < 0.05f)) {
                    _lerp = false;
                }

                // Update screen when lerping is slow
                if ((Vector3.Distance(_screensContainer.localPosition, _lerp_target) < 10f)) {
                    // Within 10 units the offset already maps to the target page, so the toggles
                    // are refreshed from the real position.
                    ChangeBulletsInfo(CurrentScreen());
                }
            }

            if (_fastSwipeTimer) {
                // Counts frames, not seconds, so the fast-swipe window is shorter in time at
                // higher frame rates.
                _fastSwipeCounter++;
            }
        }
        
        private void Init() {
            _scroll_rect = gameObject.GetComponent<ScrollRect>();
            _screensContainer = _scroll_rect.content;
        }
        
        /// <summary>
        /// Steps from the _currentScreen captured in OnBeginDrag, so a fast swipe moves exactly one
        /// page from where the drag began even if the drag itself crossed into the next page.
        /// </summary>
        private void NextScreenCommand() {
            if (_currentScreen < _screens - 1) {
                _lerp = true;
                _lerp_target = _positions[_currentScreen + 1];
                ChangeBulletsInfo(_currentScreen+1);
                UpdateButtonsState(_currentScreen+1);
            }
        }

        private void PrevScreenCommand() {
            if (_currentScreen > 0) {
                _lerp = true;
                _lerp_target = _positions[_currentScreen - 1];
                ChangeBulletsInfo(_currentScreen-1);
                UpdateButtonsState(_currentScreen-1);
            }
        }

        // returns the page position closest to the given vector
        private Vector3 FindClosestFrom(Vector3 start, List<Vector3> positions) {
            Vector3 closest = Vector3.zero;
            float distance = Mathf.Infinity;

            foreach (Vector3 position in _positions) {
                // Only a strictly smaller distance replaces the pick, so on a tie the earlier page
                // wins.
                if (Vector3.Distance(start, position) < distance) {
                    distance = Vector3.Distance(start, position);
                    closest = position;
                }
            }
            return closest;
        }
        
        // helper function for pagination
        public int CurrentScreen() {
            // absolute value of the container offset
            float absPoz = Math.Abs(_screensContainer.gameObject.GetComponent<RectTransform>().offsetMin.x);
            // A single page leaves no room to scroll, so it is always page 0.
            if (_containerSize <= 0)
                return 0;
            // The clamp keeps the result between 0 and _screens-1. Example with 3 pages and
            // _containerSize 2000: an offset of 1000 gives 1000/2000×3 = 1.5, truncated to page 1;
            // an offset of 2000 is clamped to 1999, giving 2.9985 and page 2.
            absPoz = Mathf.Clamp(absPoz, 1, _containerSize-1);
            float calcValue = (absPoz / _containerSize) * _screens;
            return (int) calcValue;
        }
        
        // helper function to reset position of scroller from outside
        public void ResetScrollPosition() {
            // May be called before Start, so it fetches the ScrollRect and content itself.
            if (_screensContainer == null) {
                Init();
            }

            _screensContainer.gameObject.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
            _lerp = false;
            _lerp_target = Vector3.zero;
        }
        
        private void UpdateButtonsState(int currentScreen) {
            if (NextButton != null) {
                NextButton.interactable = true;

                // Next is disabled only on the last child index and Previous only on index 0;
                // every other page enables both.
                if (currentScreen == _screensContainer.transform.childCount - 1) {
                    NextButton.interactable = false;
                }
            }

            if (PrevButton != null) {
                PrevButton.interactable = true;
                
                if (currentScreen == 0) {
                    PrevButton.interactable = false;
                }
            }
        }

        private void ChangeBulletsInfo(int currentScreen) {
            if (Pagination) {
                for (int i = 0; i < Pagination.transform.childCount; i++) {
                    // Every child of Pagination needs a Toggle; only the child whose index equals
                    // currentScreen is switched on.
                    Pagination.transform.GetChild(i).GetComponent<Toggle>().isOn = currentScreen == i ? true : false;
                }
            }
        }

        // used for layout
        private void DistributePages() {
            int _offset = 0;
            int _pageWidth = Screen.width; 
            int _offsetMax = 0;
            int _cumulativeOffset = 0;

            for (int i = 0; i < _screensContainer.transform.childCount; i++) {
                RectTransform _child = _screensContainer.transform.GetChild(i).gameObject.GetComponent<RectTransform>();
                // Example: with Screen.width 1080 and 3 children the pages sit at x = 0, 1080 and
                // 2160.
                _cumulativeOffset = _offset + (i * _pageWidth);
                _child.anchoredPosition = new Vector2(_cumulativeOffset, 0);
                // resize page to match content screen
                _child.sizeDelta = new Vector2(gameObject.GetComponent<RectTransform>().sizeDelta.x, gameObject.GetComponent<RectTransform>().sizeDelta.y);
            }
            
            // set the last position by adding _offset to it, so it can be used to set dynamically the total size of the scrollable horizontal space
            _offsetMax = _cumulativeOffset + (_offset * -1);
            // Setting offsetMax.x to the last page's x stretches the content so the ScrollRect can
            // reach every page; Start reads it back as _containerSize.
            _screensContainer.GetComponent<RectTransform>().offsetMax = new Vector2(_offsetMax, 0);
        }

        public void OnBeginDrag(PointerEventData eventData) {
            // Records where the drag began and restarts the frame counter; OnDrag also calls this
            // on the first drag event of a gesture.
            _startPosition = _screensContainer.localPosition;
            _fastSwipeCounter = 0;
            _fastSwipeTimer = true;
            _currentScreen = CurrentScreen();
        }

        public void OnEndDrag(PointerEventData eventData) {
            _startDrag = true;

            if (_scroll_rect.horizontal) {
                if (UseFastSwipe) {
                    fastSwipe = false;
                    _fastSwipeTimer = false;

                    if (_fastSwipeCounter <= _fastSwipeTarget) {
                        // Example with the defaults: a drag ending within 30 frames after moving
                        // 150 units is a fast swipe; one moving 80 units, or lasting 40 frames,
                        // snaps to the nearest page instead.
                        if (Math.Abs(_startPosition.x - _screensContainer.localPosition.x) > FastSwipeThreshold) {
                            fastSwipe = true;
                        }
                    }

                    if (fastSwipe) {
                        // The content moved left (its x fell), so the swipe goes to the next page.
                        if (_startPosition.x - _screensContainer.localPosition.x > 0) {
                            NextScreenCommand();
                        } else {
                            PrevScreenCommand();
                        }
                    } else {
                        _lerp = true;
                        _lerp_target = FindClosestFrom(_screensContainer.localPosition, _positions);
                    }
                } else {
                    _lerp = true;
                    _lerp_target = FindClosestFrom(_screensContainer.localPosition, _positions);
                }
            }
        }

        public void OnDrag(PointerEventData eventData) {
            // Any drag cancels a running lerp so the content follows the pointer.
            _lerp = false;

            if (_startDrag) {
                OnBeginDrag(eventData);
                _startDrag = false;
            }
        }
    }
}
