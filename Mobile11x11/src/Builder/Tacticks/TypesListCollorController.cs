/*
 * Shows a vertical pick list of labels, highlights the chosen index and raises onSelected. It does
 * this when a label is clicked and also when any press lands outside the list. Start lays the
 * labels out in fixed-height cells from the top of Widget, hooks click handlers and tags each
 * label, then highlights the current index and sizes the width. Only Select applies the highlight;
 * the currentState setter alone just stores the index. OnEnable reapplies the highlight and width
 * each time the list is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Builder.Tacticks
{
    public class TypesListCollorController : MonoBehaviour
    {
        /// <summary>
        /// Labels carry this tag so OnAnyPress can tell presses on the list from presses elsewhere.
        /// </summary>
        private const string TAG = "TacticsListItem";

        [Header("Objects list")]
        public List<Selravex.UI.SelravexUILabel> labels = new List<Selravex.UI.SelravexUILabel>();
        public UIWidget Widget;
        public int StartPositionOffset;

        [Header("State colors")]
        public Color normalColor = Color.black;
        public Color selectedColor = Color.green;

        [Header("Layout settings")]
        public int CellHeight = 140;
        public int minCellWidth = 800;
        public int WidthOffset = 50;
        private int _currentState;
        private int _fontSize;

        public event Action onSelected;

        public int currentState
        {
            get
            {
                return _currentState;
            }
            set
            {
                if (_currentState == value)
                    return;

                _currentState = value;
            }
        }

        public int FontSize
        {
            get
            {
                return _fontSize;
            }
            
            set
            {
                _fontSize = value;

                foreach (Selravex.UI.SelravexUILabel item in labels)
                {
                    item.fontSize = _fontSize;
                }
            }
        }

        private void Start()
        {
            // An empty inspector list falls back to every child label in GetComponentsInChildren
            // order, and that order fixes each label's index.
            if ( labels.Count == 0 )
            {
                labels = new List<Selravex.UI.SelravexUILabel>( GetComponentsInChildren<Selravex.UI.SelravexUILabel>() );
            }

            Widget.height = labels.Count * CellHeight + StartPositionOffset;
            // This is the Y of the first cell's center. Example: 3 labels, CellHeight 140 and
            // offset 20 give height 440 and halfLblY 220 - 70 - 20 = 130, so the labels sit at
            // 130, -10 and -150.
            int halfLblY = Widget.height / 2 - CellHeight / 2 - StartPositionOffset;

            int i = 0;
            foreach ( Selravex.UI.SelravexUILabel lbl in labels )
            {
                lbl.transform.localPosition = new Vector3( 0, halfLblY - CellHeight * i );
                ++i;
                // OnSelected parses the label's GameObject name as its index. Names must be
                // integers matching the list position, otherwise int.Parse throws.
                UIEventListener.Get( lbl.gameObject ).onClick += OnSelected;

                BoxCollider bc = lbl.GetComponent<BoxCollider>();
                bc.size = new Vector2( Widget.width, CellHeight );
                
                lbl.tag = TAG;
            }

            Select( currentState );
            UpdateWidth();
            UICamera.onPress += this.OnAnyPress;
        }

        private void UpdateWidth()
        {
            int maxItemWidth = 0;

            foreach ( Selravex.UI.SelravexUILabel lbl in labels )
            {
                if ( lbl.width > maxItemWidth )
                {
                    maxItemWidth = lbl.width;
                }
            }

            // Width is the widest label plus WidthOffset on each side, capped at minCellWidth. A
            // widest label of 600 gives 700; one of 780 gives 880, capped to 800.
            Widget.rightAnchor.absolute = Widget.leftAnchor.absolute + Mathf.Min( maxItemWidth + 2 * WidthOffset, minCellWidth );
        }

        private void OnSelected( GameObject go )
        {
            int lableIndex = int.Parse( go.name );
            Select( lableIndex );
            MonoBehaviourSingleton<SoundManager>.Instance.PlayFX( GlobalVars.SoundButtonClick );

            if (onSelected != null)
                onSelected();
        }

        private void OnEnable()
        {
            if ( labels.Count > 0 )
                Select( currentState );

            UpdateWidth();
        }

        public string GetCurrentAlias()
        {
            return labels[currentState].Alias;
        }

        /// <summary>
        /// Throws on an index outside the labels. Otherwise it clears every label's color before
        /// coloring the chosen one, so exactly one label is highlighted.
        /// </summary>
        public void Select( int index )
        {
            if ( index >= labels.Count || index < 0 )
                throw new ArgumentOutOfRangeException();

            RemoveAllSelection();
            labels[index].color = selectedColor;
            currentState = index;
        }

        public void RemoveAllSelection()
        {
            for ( int i = 0; i < labels.Count; i++ )
            {
                RemoveSelection( i );
            }
        }

        public void RemoveSelection( int index )
        {
            if ( index >= labels.Count || index < 0 )
                throw new ArgumentOutOfRangeException();

            labels[index].color = normalColor;
        }

        private void OnAnyPress( GameObject go, bool state )
        {
            // The state flag is not checked, so both a press and a release outside the list
            // restore the stored selection and raise onSelected. The subscription lasts from Start
            // to OnDestroy, whether or not the list is active.
            if ( go.tag != TAG )
            {
                Select( currentState );
                if (onSelected != null)
                    onSelected();
            }

        }

        private void OnDestroy()
        {
            UICamera.onPress -= this.OnAnyPress;
        }
    }
}
