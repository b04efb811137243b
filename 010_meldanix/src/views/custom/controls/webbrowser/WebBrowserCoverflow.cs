/*
 * Lays out a row of HomePageMessageRenderer slides as a coverflow: the selected slide is centred
 * at full size, and its neighbours shrink and step outward on each side. Slides are placed by
 * index into a list that can hold null placeholders. Each added slide forwards mouse and key
 * events here, and those events change the selected slide. Dragging repositions slides immediately
 * through setLocation, which writes Rectangle. Keys, release, removal and SelectSlide go through
 * animateSlides, which writes TargetRectangle with the same geometry. Selection is held as a
 * reference, with its index recomputed by IndexOf, and every change can raise SelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.views.custom.utilities;
using meldanix.views.pages.home.lttlite;

namespace meldanix.views.custom.controls.webbrowser {
    public class WebBrowserCoverflow : UserControl {
        /// <summary>
        /// Carries the new selection's position in the slides list, where null placeholders also
        /// count.
        /// </summary>
        public class SelectionChangedEventArgs : System.EventArgs {
            public readonly int Index;
            public SelectionChangedEventArgs(int index) {
                this.Index = index;
            }
        }

        // Delegate Declaration
        public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

        // Event Declaration
        public event SelectionChangedEventHandler SelectionChanged;
        /// <summary>
        /// Ordered slide list; entries stay null after SetNumberOfSlides until AddSlide fills them,
        /// so every loop over it skips nulls.
        /// </summary>
        private List<HomePageMessageRenderer> slides = new List<HomePageMessageRenderer>();
        /// <summary>
        /// Pixel gap between the selected slide's edge and its nearest neighbour's edge;
        /// ItemSpacing is the gap between each further pair.
        /// </summary>
        public int SelectedItemSpacing = 50;
        public int ItemSpacing = 25;

        /// <summary>
        /// Scale applied per step beyond the first neighbour; FirstItemShrinkFactor scales the
        /// immediate neighbours relative to the selected slide.
        /// </summary>
        public double ShrinkFactor = .97;
        public double FirstItemShrinkFactor = .75;

        /// <summary>
        /// Held by reference, not index; the first slide ever added becomes selected.
        /// </summary>
        private HomePageMessageRenderer selectedSlide = null;

        /// <summary>
        /// Holds up to the last five screen X positions of a drag; MouseUp compares the oldest with
        /// the newest to decide the flick direction.
        /// </summary>
        private Queue<int> mousePositionsQueue = new Queue<int>();
        /// <summary>
        /// MinValue marks "nothing recorded", which makes MouseUp's one-second recency check fail.
        /// </summary>
        private DateTime lastEnqueue = DateTime.MinValue; // DateTime isn't nullable

        private bool isMouseDown;
        /// <summary>
        /// Drag reference point, shifted by 80 each time a drag steps the selection;
        /// initialMouseXPosition stays at the press point so a click can be told from a drag.
        /// </summary>
        private int currentMouseXPosition;
        private int initialMouseXPosition;

        /// <summary>
        /// Static, so it is shared by every instance; once true, SelectSlide stops attaching the
        /// first-render logger.
        /// </summary>
        private static bool mainAnimationFinishedTheFirstTime = false;

        public WebBrowserCoverflow() {
            this.InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
            this.ResizeRedraw = true;
            this.DoubleBuffered = true;
            this.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Insert shifts later entries right, whereas AddSlide overwrites an existing entry, so the
        /// list must already be long enough (for example via SetNumberOfSlides) or the indexer
        /// throws.
        /// </summary>
        public void InsertSlide(HomePageMessageRenderer slide, int index) {
            slides.Insert(index, slide);
            AddSlideImp(slide);
        }

        public void AddSlide(HomePageMessageRenderer slide, int index) {
            slides[index] = slide;
            AddSlideImp(slide);
        }

        /// <summary>
        /// Registers a slide: hooks its events, adds its two controls, centres it, then relays out
        /// the whole row around the current selection.
        /// </summary>
        private void AddSlideImp(HomePageMessageRenderer slide) {
            slide.AnimationFinished += new AnimationUtility.AnimationFinishedEvent(slide_AnimationFinished);
            this.Controls.Add(slide.InteractiveControl);
            this.Controls.Add(slide.ImageControl);

            if (selectedSlide == null) {
                selectedSlide = slide;
            }

            // Centres on the current control size; for example, a 200x100 slide in the default
            // 329x225 control lands at (64, 62).
            slide.InteractiveControl.Location = new Point((this.Width - slide.InteractiveControl.Width) / 2, (this.Height - slide.InteractiveControl.Height) / 2);
            slide.Rectangle = new Rectangle(slide.InteractiveControl.Location, slide.InteractiveControl.Size);

            setVisibility();

            slide.ImageControl.MouseDown += ImageControl_MouseDown;
            slide.ImageControl.MouseUp += ImageControl_MouseUp;
            slide.ImageControl.MouseMove += ImageControl_MouseMove;
            slide.MouseDown += ImageControl_MouseDown;
            slide.MouseUp += ImageControl_MouseUp;
            slide.MouseMove += ImageControl_MouseMove;
            slide.KeyDown += slide_KeyDown;

            // Zero offset lays every slide out at rest around the selected one.
            setLocation(0);
        }

        /// <summary>
        /// Arrow keys step the selection by one without wrapping; the old slide is switched to its
        /// alternate view before moving.
        /// </summary>
        private void slide_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Right) {
                if (slides.IndexOf(selectedSlide) < slides.Count - 1) {
                    selectedSlide.SetAltVisible();
                    selectedSlide = slides[slides.IndexOf(selectedSlide) + 1];
                    this.OnSelectionChanged(slides.IndexOf(selectedSlide));
                    animateSlides();
                }
            }
            else if (e.KeyCode == Keys.Left) {
                if (slides.IndexOf(selectedSlide) > 0) {
                    selectedSlide.SetAltVisible();
                    selectedSlide = slides[slides.IndexOf(selectedSlide) - 1];
                    this.OnSelectionChanged(slides.IndexOf(selectedSlide));
                    animateSlides();
                }
            }
        }

        /// <summary>
        /// Uses Cursor.Position, which is in screen coordinates, instead of e.X, because the sender
        /// varies between slide controls and readings must stay comparable.
        /// </summary>
        void ImageControl_MouseDown(object sender, MouseEventArgs e) {
            isMouseDown = true;
            currentMouseXPosition = Cursor.Position.X;
            initialMouseXPosition = Cursor.Position.X;
            mousePositionsQueue.Clear();
            lastEnqueue = DateTime.MinValue;
        }

        /// <summary>
        /// On release, a total movement under 5 px counts as a click on the slide whose
        /// ImageControl was pressed; otherwise a recent drag counts as a flick that steps one
        /// slide.
        /// </summary>
        void ImageControl_MouseUp(object sender, MouseEventArgs e) {
            isMouseDown = false;
            if (selectedSlide != null) {
                selectedSlide.SetAltVisible();
            }

            DateTime now = DateTime.Now;
            int finalMouseXPosition = Cursor.Position.X;
            int adjustment = finalMouseXPosition - currentMouseXPosition;

            // When the sender is the renderer rather than its ImageControl, no slide matches and
            // the selection is unchanged.
            if (Math.Abs(finalMouseXPosition - initialMouseXPosition) < 5) {
                for (int i = 0; i < slides.Count; i++) {
                    if (slides[i] != null && slides[i].ImageControl == sender) {
                        selectedSlide = slides[i];
                        OnSelectionChanged(i);
                        break;
                    }
                }
            }
            else {
                // Example: queue [500, 470, 440] gives a Peek of 500 and a last value of 440, so
                // 500 - 440 > 0 means leftward motion; with an adjustment of -30 (< -20), the next
                // slide is selected.
                if (now - lastEnqueue < TimeSpan.FromSeconds(1)) {
                    // The queue is non-empty here because lastEnqueue is only recent after
                    // MouseMove has enqueued a value.
                    int[] pos = mousePositionsQueue.ToArray();
                    int last = pos[pos.Length - 1];

                    if (mousePositionsQueue.Peek() - last > 0 && adjustment < -20) { // left
                        if (slides.IndexOf(selectedSlide) < slides.Count - 1) {
                            selectedSlide = slides[slides.IndexOf(selectedSlide) + 1];
                            OnSelectionChanged(slides.IndexOf(selectedSlide));
                        }
                    }
                    else if (mousePositionsQueue.Peek() - last < 0 && adjustment > 20) { //right
                        if (slides.IndexOf(selectedSlide) > 0) {
                            selectedSlide = slides[slides.IndexOf(selectedSlide) - 1];
                            OnSelectionChanged(slides.IndexOf(selectedSlide));
                        }
                    }
                }
            }
            // Resets the gesture state; animateSlides then sends every slide to its resting
            // target.
            mousePositionsQueue.Clear();
            lastEnqueue = DateTime.MinValue;
            animateSlides();
        }

        /// <summary>
        /// While the button is held, records the cursor, shifts the row by the residual drag, and
        /// steps the selection once the drag passes 40 px.
        /// </summary>
        void ImageControl_MouseMove(object sender, MouseEventArgs e) {
            if (isMouseDown) {
                if (selectedSlide != null) {
                    selectedSlide.SetAltVisible();
                }

                int finalMouseXPosition = Cursor.Position.X;
                int adjustment = finalMouseXPosition - currentMouseXPosition;
                mousePositionsQueue.Enqueue(finalMouseXPosition);
                lastEnqueue = DateTime.Now;
                if (mousePositionsQueue.Count > 5) {
                    mousePositionsQueue.Dequeue();
                }

                // Blocks dragging right on the first slide and dragging left on the last. The C#
                // remainder keeps its sign: -95 % 80 is -15.
                if ((slides.IndexOf(selectedSlide) > 0 || adjustment < 0) && (slides.IndexOf(selectedSlide) < slides.Count - 1 || adjustment > 0)) {
                    setLocation(adjustment % 80);
                }
                else {
                    setLocation(0); //if first or last we don't want to move at all though
                }

                // Example: reference 500, cursor 545 gives an adjustment of 45, so the previous
                // slide is selected and the reference becomes 580. The next move at 545 then
                // yields -35, which keeps the row continuous.
                if (adjustment > 40) {
                    if (slides.IndexOf(selectedSlide) > 0) {
                        currentMouseXPosition += 80;
                        selectedSlide = slides[slides.IndexOf(selectedSlide) - 1];
                        OnSelectionChanged(slides.IndexOf(selectedSlide));
                        setZOrder();
                    }
                }
                else if (adjustment < -40) {
                    if (slides.IndexOf(selectedSlide) < slides.Count - 1) {
                        currentMouseXPosition -= 80;
                        selectedSlide = slides[slides.IndexOf(selectedSlide) + 1];
                        OnSelectionChanged(slides.IndexOf(selectedSlide));
                        setZOrder();
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private void OnSelectionChanged(int index) {
            if (SelectionChanged != null)
                SelectionChanged(this, new SelectionChangedEventArgs(index));
        }

        /// <summary>
        /// Only a slide that is still selected when its animation ends switches to its main view,
        /// so slides passed over stay in their alternate view.
        /// </summary>
        private void slide_AnimationFinished(object sender) {
            if (sender == selectedSlide) {
                selectedSlide.SetMainVisible();
            }
        }

        /// <summary>
        /// Fires once: it detaches itself, logs the start-page render time, and sets the static
        /// flag so SelectSlide stops reattaching it.
        /// </summary>
        private void OnMainAnimationFinishedTheFirstTime(object sender) {
            (sender as HomePageMessageRenderer).AnimationFinished -= OnMainAnimationFinishedTheFirstTime;
            StopWatchLogger.NoteClockAndFlush(StopWatchLogger.FlushedNotes.StartPageRendered, StopWatchLogger.Clock());
            mainAnimationFinishedTheFirstTime = true;
        }

        /// <summary>
        /// Uses the same geometry as setLocation, but always centred with no drag offset and
        /// written to TargetRectangle instead of Rectangle.
        /// </summary>
        private void animateSlides() {
            if (selectedSlide != null) {
                selectedSlide.SetAltVisible();
            }
            setZOrder();
            selectedSlide.TargetRectangle = new Rectangle(new Point((this.Width - selectedSlide.InteractiveControl.Width) / 2, (this.Height - selectedSlide.InteractiveControl.Height) / 2), selectedSlide.InteractiveControl.Size);

            Rectangle target = selectedSlide.TargetRectangle;

            // Position items to the left
            target.Offset(-SelectedItemSpacing, (int)(target.Height * (1 - FirstItemShrinkFactor) / 2));
            // Example: a selected slide 200x100 at (100,50) puts its left neighbour at (50,62)
            // with size 150x75. The next slide goes to (25,63) at 145x72.
            target.Size = new Size((int)(target.Width * FirstItemShrinkFactor), (int)(target.Height * FirstItemShrinkFactor));
            for (int i = slides.IndexOf(selectedSlide) - 1; i >= 0; i--) {
                if (slides[i] != null) {
                    slides[i].TargetRectangle = target;
                    // Each further left slide moves ItemSpacing left and down by half its height
                    // loss, keeping slides vertically centred while shrinking.
                    target.Offset(-ItemSpacing, (int)(target.Height * (1 - ShrinkFactor) / 2));
                    target.Size = new Size((int)(target.Width * ShrinkFactor), (int)(target.Height * ShrinkFactor));
                }
            }

            // Position items to the right
            target = selectedSlide.TargetRectangle;
            // Places the neighbour's right edge SelectedItemSpacing past the selected slide's
            // right edge. With the 200-wide example, the x offset is 200-150+50=100, giving x 200,
            // width 150 and a right edge at 350 against 300.
            target.Offset(target.Width - (int)(target.Width * FirstItemShrinkFactor) + SelectedItemSpacing, (int)(target.Height * (1 - FirstItemShrinkFactor) / 2));
            target.Size = new Size((int)(target.Width * FirstItemShrinkFactor), (int)(target.Height * FirstItemShrinkFactor));
            for (int i = slides.IndexOf(selectedSlide) + 1; i < slides.Count; i++) {
                if (slides[i] != null) {
                    slides[i].TargetRectangle = target;
                    // Shifts by the width lost plus ItemSpacing, so successive right edges step
                    // right by ItemSpacing.
                    target.Offset((int)(target.Width * (1 - ShrinkFactor)) + ItemSpacing, (int)(target.Height * (1 - ShrinkFactor) / 2));
                    target.Size = new Size((int)(target.Width * ShrinkFactor), (int)(target.Height * ShrinkFactor));
                }
            }
        }

        private void setVisibility() {
            setVisibility(true);
        }
        /// <summary>
        /// Shows the main view only for the selected slide, and only when showMainWindow is true;
        /// every other slide gets its alternate view.
        /// </summary>
        private void setVisibility(bool showMainWindow) {
            foreach (HomePageMessageRenderer slide in slides) {
                if (slide != null) {
                    if (selectedSlide == slide && showMainWindow != false) {
                        slide.SetMainVisible();
                    }
                    else {
                        slide.SetAltVisible();
                    }
                }
            }
        }

        // by having selected item at the back, when it was too close to right boundary, the button events would be overlapped by other controls
        // the edit text in other controls would cause that
        private void setZOrder() {
            int total = 0;
            if (selectedSlide == null) {
                return;
            }
            this.Controls.SetChildIndex(selectedSlide.InteractiveControl, total++);
            this.Controls.SetChildIndex(selectedSlide.ImageControl, total++);
            for (int i = slides.IndexOf(selectedSlide) - 1; i >= 0; i--) {
                if (slides[i] != null) {
                    this.Controls.SetChildIndex(slides[i].InteractiveControl, total++);
                    this.Controls.SetChildIndex(slides[i].ImageControl, total++);
                }
            }
            for (int i = slides.IndexOf(selectedSlide) + 1; i < slides.Count; i++) {
                if (slides[i] != null) {
                    this.Controls.SetChildIndex(slides[i].InteractiveControl, total++);
                    this.Controls.SetChildIndex(slides[i].ImageControl, total++);
                }
            }
        }

        /// <summary>
        /// Writes Rectangle directly, shifting the whole row horizontally by offset pixels while
        /// keeping the spacing and shrink rules of animateSlides.
        /// </summary>
        private void setLocation(int offset) {
            if (selectedSlide == null) {
                return;
            }

            selectedSlide.Rectangle = new Rectangle(new Point((this.Width - selectedSlide.InteractiveControl.Width) / 2 + offset, (this.Height - selectedSlide.InteractiveControl.Height) / 2), selectedSlide.InteractiveControl.Size);

            Rectangle rect = selectedSlide.Rectangle;

            // Position items to the left
            rect.Offset(-SelectedItemSpacing, (int)(rect.Height * (1 - FirstItemShrinkFactor) / 2));
            rect.Size = new Size((int)(rect.Width * FirstItemShrinkFactor), (int)(rect.Height * FirstItemShrinkFactor));
            for (int i = slides.IndexOf(selectedSlide) - 1; i >= 0; i--) {
                if (slides[i] != null) {
                    slides[i].Rectangle = rect;
                    rect.Offset(-ItemSpacing, (int)(rect.Height * (1 - ShrinkFactor) / 2));
                    rect.Size = new Size((int)(rect.Width * ShrinkFactor), (int)(rect.Height * ShrinkFactor));
                }
            }

            // Position items to the right.
            rect = selectedSlide.Rectangle;
            rect.Offset(rect.Width - (int)(rect.Width * FirstItemShrinkFactor) + SelectedItemSpacing, (int)(rect.Height * (1 - FirstItemShrinkFactor) / 2));
            rect.Size = new Size((int)(rect.Width * FirstItemShrinkFactor), (int)(rect.Height * FirstItemShrinkFactor));
            for (int i = slides.IndexOf(selectedSlide) + 1; i < slides.Count; i++) {
                if (slides[i] != null) {
                    slides[i].Rectangle = rect;
                    rect.Offset((int)(rect.Width * (1 - ShrinkFactor)) + ItemSpacing, (int)(rect.Height * (1 - ShrinkFactor) / 2));
                    rect.Size = new Size((int)(rect.Width * ShrinkFactor), (int)(rect.Height * ShrinkFactor));
                }
            }
        }

        /// <summary>
        /// Fills the whole client area with a vertical gradient that runs from a dark blue at the
        /// top to black at the bottom.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e) {
            e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(0, this.Height), Color.FromArgb(0, 17, 93), Color.Black), 0, 0, this.Width, this.Height);
        }


        /// <summary>
        /// Recentres each InteractiveControl on the new size, then relays out all slides with no
        /// drag offset.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e) {
            foreach (HomePageMessageRenderer slide in slides) {
                if (slide != null) {
                    slide.InteractiveControl.Location = new Point((this.Width - slide.InteractiveControl.Width) / 2, (this.Height - slide.InteractiveControl.Height) / 2);
                }
            }
            setLocation(0);
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Detaches handlers before emptying the list, then removes all child controls and drops
        /// the selection.
        /// </summary>
        public void Clear() {
            foreach (HomePageMessageRenderer slide in slides) {
                RemoveEventHandlers(slide);
            }

            slides.Clear();
            this.Controls.Clear();
            selectedSlide = null;
        }

        private void RemoveEventHandlers(HomePageMessageRenderer slide) {
            if (slide != null) {
                slide.AnimationFinished -= new AnimationUtility.AnimationFinishedEvent(slide_AnimationFinished);
                slide.ImageControl.MouseDown -= ImageControl_MouseDown;
                slide.ImageControl.MouseUp -= ImageControl_MouseUp;
                slide.ImageControl.MouseMove -= ImageControl_MouseMove;
                slide.MouseDown -= ImageControl_MouseDown;
                slide.MouseUp -= ImageControl_MouseUp;
                slide.MouseMove -= ImageControl_MouseMove;
                slide.KeyDown -= slide_KeyDown;
            }
        }

        /// <summary>
        /// Out-of-range indexes are ignored. If the removed slide was selected, the first non-null
        /// slide at or after the index takes over, falling back to the nearest earlier one.
        /// Example: removing selected A from [A,null,C] selects C at index 1.
        /// </summary>
        public void RemoveAt(int index) {
            if (index < slides.Count && index >= 0) {
                HomePageMessageRenderer slide = slides[index];
                RemoveEventHandlers(slide);

                if (slide != null) {
                    this.Controls.Remove(slide.ImageControl);
                    this.Controls.Remove(slide.InteractiveControl);
                }

                slides.RemoveAt(index);
                if (slide != null && slide == selectedSlide) {
                    selectedSlide = null;
                    for (int i = index; i < slides.Count && selectedSlide == null; i++) {
                        selectedSlide = slides[i];
                    }
                    for (int i = index - 1; i >= 0 && selectedSlide == null; i--) {
                        selectedSlide = slides[i];
                    }
                    if (selectedSlide != null) {
                        OnSelectionChanged(slides.IndexOf(selectedSlide));
                    }
                }
                // Relayout runs even when the removed slide was not selected, so the remaining
                // slides close the gap.
                if (selectedSlide != null) {
                    animateSlides();
                }
            }
        }

        /// <summary>
        /// Ignores indexes that are out of range or point to a null placeholder. Until the first
        /// main animation finishes, it moves the first-render hook from the old selection to the
        /// new one.
        /// </summary>
        public void SelectSlide(int index) {
            if (index < slides.Count && index >= 0 && slides[index] != null) {
                selectedSlide.SetAltVisible();

                if (!mainAnimationFinishedTheFirstTime) {
                    selectedSlide.AnimationFinished -= OnMainAnimationFinishedTheFirstTime;
                }

                selectedSlide = slides[index];

                if (!mainAnimationFinishedTheFirstTime) {
                    selectedSlide.AnimationFinished += OnMainAnimationFinishedTheFirstTime;
                }

                animateSlides();
                // Raised after the targets are set, so handlers see the row already heading to its
                // new layout.
                this.OnSelectionChanged(index);
            }
        }

        /// <summary>
        /// Only grows the list with null placeholders; a num at or below Count does nothing.
        /// </summary>
        public void SetNumberOfSlides(int num) {
            for (int i = slides.Count; i < num; i++) {
                slides.Add(null);
            }
        }

        /// <summary>
        /// Returns the selected slide's InteractiveControl position in screen coordinates, or
        /// Point.Empty when nothing is selected.
        /// </summary>
        public Point GetSelectedSlideLocation() {
            if (selectedSlide != null) {
                return this.PointToScreen(selectedSlide.InteractiveControl.Location);
            }

            return Point.Empty;
        }

        /// <summary>
        /// Relies on SelectSlide's range and null checks, so stepping past either end or onto a
        /// placeholder does nothing.
        /// </summary>
        public void SelectAdjacentSlide(bool previous) {
            if (selectedSlide != null) {
                int index = slides.IndexOf(selectedSlide);
                SelectSlide(previous ? index - 1 : index + 1);
            }
        }

        #region Winforms generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Disposes designer components only during explicit disposal, then lets the base class
            // release the control.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // WebBrowserCoverflow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "WebBrowserCoverflow";
            this.Size = new System.Drawing.Size(329, 225);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
