/*
 * Runs one tactic row. A click on the trigger object closes the lists of the rows in hideList and
 * then opens this row's option list. Picking an option closes the list, copies the chosen option's
 * alias to the state label and broadcasts TEAM_DATA_CHANGED. CurState reads and writes the list's
 * index directly, so the parent screen can preset or read a row without opening it.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Builder.Tacticks
{
    public class TacticRowController : MonoBehaviour
    {
        public int descriptionFontSize = 48;
        public int labelFontSize = 55;
        public int stateLabelFontSize = 55;
        public int listFontSize = 60;

        [SerializeField]
        private TypesListCollorController popupList;
        [SerializeField]
        private Selravex.UI.SelravexUILabel stateLbl;
        [SerializeField]
        private Selravex.UI.SelravexUILabel lbl;
        [SerializeField]
        private Selravex.UI.SelravexUILabel description;

        [Header( "Hide popup if open this (optional)" )]
        [SerializeField]
        protected List<TacticRowController> hideList = new List<TacticRowController>();

        [SerializeField]
        public GameObject popupTrigerObj;

        /// <summary>
        /// Setting this stores the index in the list without recoloring any label, and it reads the
        /// alias at once. The value must therefore index an existing label. The highlight follows
        /// the next time the list runs Select.
        /// </summary>
        public int CurState
        {
            get { return this.popupList.currentState; }
            set
            {
                this.popupList.currentState = value;
                this.stateLbl.Alias = this.popupList.GetCurrentAlias();
            }
        }

        void Start()
        {
            UIEventListener.Get( popupTrigerObj ).onClick += ShowPopup;
            this.popupList.onSelected += this.OnNewSelection;

            this.stateLbl.fontSize = this.stateLabelFontSize;
            this.lbl.fontSize = this.labelFontSize;
            this.description.fontSize = this.descriptionFontSize;
            // The list applies this size only to the labels it holds at this moment.
            this.popupList.FontSize = this.listFontSize;
        }

        private void OnNewSelection()
        {
            this.HidePopup();
            this.stateLbl.Alias = this.popupList.GetCurrentAlias();

            EventManager.Instance.callEvent( InGameEvent.TEAM_DATA_CHANGED, null );
        }

        private void ShowPopup( GameObject go )
        {
            MonoBehaviourSingleton<SoundManager>.Instance.PlayFX( GlobalVars.SoundButtonClick );

            // Rows in hideList close their popups first, so among them only this row's list stays
            // open.
            foreach ( TacticRowController item in this.hideList )
            {
                item.HidePopup();
            }
            this.popupList.gameObject.SetActive( true );
        }

        private void HidePopup()
        {
            this.popupList.gameObject.SetActive( false );
        }
    }
}
