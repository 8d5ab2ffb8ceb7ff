/*
 * Fills a panel describing one staff specialist type with its localized name, description, current
 * count and picture. SetType stores the type, and Start reads it once to pick the label aliases,
 * the sprite name and the count from the player's staff, so SetType must run before Start. For
 * types other than doctor and surgeon, Start also shows an office-required note when the office
 * building is at level 0.
 */
using selrizo;
using Mobile11x11;
using Selravex.UI;
using UnityEngine;

    public class InsufficientSpecContent : MonoBehaviour
    {
        [SerializeField] 
        private SelravexUILabel _specCountLabel;
        [SerializeField] 
        private SelravexUILabel _specCount;
        [SerializeField] 
        private SelravexUILabel _specName;
        [SerializeField] 
        private SelravexUILabel _specDescription;
        [SerializeField] 
        private SelravexUILabel _officeRequiredLabel;
        [SerializeField] 
        private SelravexUISprite _image;
        [SerializeField] 
        private UITable _countLabelsTable;

        /// <summary>
        /// This is read only in Start, so changing it afterwards does not redraw the panel.
        /// </summary>
        private SpecialistType _type;

        public void SetType(SpecialistType type)
        {
            _type = type;
        }

        private void Start()
        {
            // For a type not listed in the switch these defaults remain, which leaves blank
            // aliases, no sprite name and a count of 0.
            int specCount = 0;
            string specDesc = string.Empty;
            string specName = string.Empty;
            string specCountLabel = string.Empty;
            string specImage = string.Empty;
            switch (_type)
            {
                case selrizo.SpecialistType.BUILDER:
                    specCount = Globals.Instance.State.Staff.Builders.Level;
                    specName = "builder";
                    specDesc = "builder_description";
                    specCountLabel = "builders_count";
                    specImage = "builder";
                break;
                case selrizo.SpecialistType.COACH:
                    specCount = Globals.Instance.State.Staff.Coaches.Level;
                    specName = "coach";
                    specDesc = "coach_description";
                    specCountLabel = "coaches_count";
                    specImage = "coach";
                    break;
                case selrizo.SpecialistType.SCOUT:
                    specCount = Globals.Instance.State.Staff.Scouts.Level;
                    specName = "scout";
                    specDesc = "scout_description";
                    specCountLabel = "scouts_count";
                    specImage = "scout";
                    break;
                case selrizo.SpecialistType.VETERAN:
                    specCount = Globals.Instance.State.Staff.Veterans.Level;
                    specName = "veteran";
                    specDesc = "veteran_description";
                    specCountLabel = "veterans_count";
                    specImage = "veteran";
                    break;
                case selrizo.SpecialistType.DOCTOR:
                    specCount = Globals.Instance.State.Staff.Doctors.Level;
                    specName = "doctor";
                    specDesc = "doctor_description";
                    specCountLabel = "doctors_count";
                    specImage = "doctor";
                    break;
                case selrizo.SpecialistType.SURGEON:
                    specCount = Globals.Instance.State.Staff.Surgeons.Level;
                    specName = "surgeon";
                    specDesc = "surgeon_description";
                    specCountLabel = "surgeons_count";
                    specImage = "surgeon";
                    break;
            }

            _specName.Alias = specName;
            _specDescription.Alias = specDesc;
            _specCountLabel.Alias = specCountLabel;
            _specCount.text = specCount.ToString();
            // The table is repositioned after the count text changes, so its labels are laid out
            // again around the new text.
            _countLabelsTable.Reposition();
            _image.spriteName = specImage;
            
            // Doctors and surgeons skip the office check, so their office note keeps whatever
            // active state it already has.
            if ((_type != SpecialistType.DOCTOR) &&
                (_type != SpecialistType.SURGEON))
            {
                var office = Globals.Instance.State.Buildings.Find(b => b.Type == eBuildingType.OFFICE);
                // Example: an office at level 0 shows the note, and an office at level 2 hides it.
                _officeRequiredLabel.gameObject.SetActive(office.Level == 0);
            }
        }
    }
