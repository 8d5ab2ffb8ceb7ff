/*
 * Manages the draggable, zoomable base map. Start restores zoom and position from Settings, saves
 * them back whenever the map changes, and creates one MapBuildingImage per building, with training
 * fields built by their own routine. Clicking a building selects and centres it and hands its data
 * to BottomMenu; clicking empty map clears the selection. Building, money, manager experience and
 * form events are fanned out to the images in the buildings list. Awake must run before other code
 * reads Instance.
 */
using UnityEngine;
using Facebook;
using Selravex;
using Mobile11x11;
using System;
using Random = UnityEngine.Random;
using System.Collections.Generic;
using System.Linq;
using CallEventArgs = ExtentionBehaviour.CallEventArgs;

public class CenterMenu : Module11x11
{
	/// <summary>
	/// Map tween speed in local units per second. Tween duration is distance divided by this, so a
	/// 750-unit move takes 0.5 s.
	/// </summary>
	private const float centerOnBuldingSpeed = 1500f;
	
	// Singleton
	private static CenterMenu _instance;
	public static CenterMenu Instance
	{
		get
		{
			return _instance;
		}
	}

	public Selravex.UI.SelravexUITexture Map
	{
		get
		{
			return _map;
		}
	}

	public EventShowPanel EventPanel
	{
		get
		{
			return _eventPanel;
		}
	}

	private void Awake()
	{
		_instance = this;
	}
	
	private void Start()
	{
		_map = Elements.Get<Selravex.UI.SelravexUITexture>("map");
		_dragScaleScript = Elements.Get<SelravexUIDragScaleWidget>("map");
		_eventPanel = Elements.Get<EventShowPanel>("eventPanel");
		
		// Restores the zoom and offset that PositionToSettings saved.
		MapScale = Settings.Instance.MapScale;
		MapPosition = Settings.Instance.MapPosition;
		
		_map.onChange += PositionToSettings;
		
		UIEventListener.Get(_map.gameObject).onClick += OnClickMap;
		
		buildings = new List<MapBuildingImage>();
		trainingFields = new List<MapBuildingImage>();
		
		// Training fields are skipped here because InitializeTrainingFields builds them, including
		// the slots not yet opened.
		foreach (Building b in Globals.Instance.State.Buildings)
		{
			if (b.Type != eBuildingType.TRAINING_FIELD)
			{
				InitializeBuilding(b);
			}
		}

		InitializeTrainingFields();
		
		EventManager.Instance.addEventListener(
			new InGameEvent[] {
				InGameEvent.BUILDING_UPGRADE_START, 
				InGameEvent.BUILDING_UPGRADE_END, 
				InGameEvent.BUILDING_UPGRADE_CANCEL,
				InGameEvent.INSIDE_UPGRADE_START,
				InGameEvent.INSIDE_UPGRADE_END,
			},
			OnBuildingProcessChange);
		
		EventManager.Instance.addEventListener(InGameEvent.MONEY_COUNT_CHANGE, OnMoneyChange);
		EventManager.Instance.addEventListener(InGameEvent.MANAGER_XP_COUNT_CHANGE, OnManagerExpChange);
		EventManager.Instance.addEventListener(InGameEvent.FORM_CHANGED, OnFormChanged);
	}
	
	/// <summary>
	/// Instantiates the image prefab under the map and tags it from the building name; among
	/// training fields only slot 0 gets a tag. It then places the image at the building's map
	/// coordinates, wires its click, and adds it to buildings before the data is assigned.
	/// </summary>
	protected MapBuildingImage InitializeBuilding(Building b)
	{
		MapBuildingImage buildImage = SelravexUtils.AddChild<MapBuildingImage>(_map.gameObject, GlobalVars.MapBuildingImagePath);
		switch (b.Name)
		{
		case "Stadium":
			buildImage.tag = "TutorialStadium";
			break;
		case "Shop":
			buildImage.tag = "TutorialShop";
			break;
		case "TrainingField":
			if ((b as TrainingField).PositionIndex == 0)
				buildImage.tag = "TutorialField";
			break;
		case "Office":
			buildImage.tag = "TutorialOffice";
			break;
		default:
			buildImage.tag = "Untagged";
			break;
		}
		
		// Input that reaches a building image is forwarded to the map object as well.
		buildImage.ForwardEvents.target = _map.gameObject;
		buildImage.transform.localPosition = new Vector3(b.Parm.X, b.Parm.Y);
		
		UIEventListener.Get(buildImage.gameObject).onClick += OnClickBuilding;
		
		buildings.Add(buildImage);
		buildImage.BuildingData = b;
		// Called once after the data is set, so the image shows the current state from the start.
		buildImage.OnSomeBuildingUpgradeEnd();
		
		return buildImage;
	}

	/// <summary>
	/// Example: with 4 fields of which 2 are open, firstClosed is fields[2]. Four images are made
	/// for slots 0 to 3, all sharing fields[2], and the two open fields then replace the data on
	/// the images whose PositionIndex matches theirs. Taking the open count as an index assumes the
	/// open fields come first in the list. When all fields are open, each field gets its own image.
	/// </summary>
	protected void InitializeTrainingFields()
	{
		int opened = Globals.Instance.Parms.BuildingsInfo.TrainingFields.FindAll(
			(b) => b.Level > 0 || b.Process == eBuildProcessType.E_UPGRADING 
			).Count;
		if (opened < Globals.Instance.Parms.BuildingsInfo.TrainingFields.Count)
		{
			TrainingField firstClosed = Globals.Instance.Parms.BuildingsInfo.TrainingFields[opened];
			
			for (int i = 0; i < Globals.Instance.Parms.BuildingsInfo.TrainingFields.Count; i++)
			{
				// The shared firstClosed object's PositionIndex is overwritten on each pass and
				// ends at Count - 1; each image keeps its own slot in
				// MapBuildingImage.PositionIndex.
				firstClosed.PositionIndex = i;
				MapBuildingImage newBuild = InitializeBuilding(firstClosed);
				newBuild.PositionIndex = i;
				
				trainingFields.Add(newBuild);
			}
			
			foreach (TrainingField tf in Globals.Instance.Parms.BuildingsInfo.TrainingFields)
			{
				if (tf.Level > 0 || tf.Process == eBuildProcessType.E_UPGRADING)
				{
					MapBuildingImage changedField = trainingFields.Find((b) => b.PositionIndex == tf.PositionIndex);
					changedField.BuildingData = tf;
				}
			}
		}
		else
		{
			foreach (TrainingField tf in Globals.Instance.Parms.BuildingsInfo.TrainingFields)
			{
				MapBuildingImage newBuild = InitializeBuilding(tf);
				newBuild.PositionIndex = tf.PositionIndex;
				
				trainingFields.Add(newBuild);
			}
		}
	}

	/// <summary>
	/// After a training field changes, the other images that still share changedField's data move
	/// on to the new first closed field, so only changedField keeps the field that changed. When
	/// every field is open nothing is reassigned. A selected image writes its slot into the new
	/// data's PositionIndex.
	/// </summary>
	protected void UpdateTrainingFields(MapBuildingImage changedField)
	{
		int opened = Globals.Instance.Parms.BuildingsInfo.TrainingFields.FindAll(
			(b) => b.Level > 0 || b.Process == eBuildProcessType.E_UPGRADING 
			).Count;
		
		if (opened < Globals.Instance.Parms.BuildingsInfo.TrainingFields.Count)
		{
			TrainingField firstClosed = Globals.Instance.Parms.BuildingsInfo.TrainingFields[opened];
			
			foreach (MapBuildingImage mbi in trainingFields)
			if (mbi != changedField && mbi.BuildingData == changedField.BuildingData)
			{
				mbi.BuildingData = firstClosed;
				if (mbi.Selected)
				{
					firstClosed.PositionIndex = mbi.PositionIndex;
				}
			}
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		EventManager.Instance.removeEventListener(InGameEvent.BUILDING_UPGRADE_START, OnBuildingProcessChange);
		EventManager.Instance.removeEventListener(InGameEvent.BUILDING_UPGRADE_END, OnBuildingProcessChange);
		EventManager.Instance.removeEventListener(InGameEvent.BUILDING_UPGRADE_CANCEL, OnBuildingProcessChange);
		EventManager.Instance.removeEventListener(InGameEvent.INSIDE_UPGRADE_START, OnBuildingProcessChange);
		EventManager.Instance.removeEventListener(InGameEvent.INSIDE_UPGRADE_END, OnBuildingProcessChange);
		
		EventManager.Instance.removeEventListener(InGameEvent.MONEY_COUNT_CHANGE, OnMoneyChange);
		EventManager.Instance.removeEventListener(InGameEvent.MANAGER_XP_COUNT_CHANGE, OnManagerExpChange);
		EventManager.Instance.removeEventListener(InGameEvent.FORM_CHANGED, OnFormChanged);
	}
	
	/// <summary>
	/// Building content is matched to its image, and afterwards every image is refreshed, not only
	/// the changed one. Content that is not a Building is routed to the stadium image.
	/// </summary>
	private void OnBuildingProcessChange(CallEventArgs callEventArgs)
	{
		if (callEventArgs.Content is Building)
		{
			Building building = (callEventArgs.Content as Building);
			
			MapBuildingImage changedObj = null;
			if (building.Type == eBuildingType.TRAINING_FIELD)
			{
				// Several images can share one TrainingField object, so the slot index picks the
				// image the event belongs to.
				List<MapBuildingImage> mapBuildImages = buildings.FindAll((x) => x.BuildingData == building);
				changedObj = mapBuildImages.Find((x) => x.PositionIndex == (building as TrainingField).PositionIndex);
				UpdateTrainingFields(changedObj);
			}
			else
			{
				changedObj = buildings.Find((x) => x.BuildingData == building);
			}
			
			changedObj.ProcessChanged((InGameEvent)callEventArgs.Event);
			
			foreach (MapBuildingImage mbi in buildings)
			{
				mbi.OnSomeBuildingUpgradeEnd();
			}
		}
		else
		{
			buildings.Find((x) => x.BuildingData.Type == eBuildingType.STADIUM).ProcessChanged((InGameEvent)callEventArgs.Event);
		}
	}
	
	private void OnMoneyChange(CallEventArgs callEventArgs)
	{
		foreach (MapBuildingImage mapBuildingImage in buildings)
		{
			mapBuildingImage.OnMoneyChange();
		}
	}
	
	private void OnManagerExpChange(CallEventArgs callEventArgs)
	{
		foreach (MapBuildingImage mapBuildingImage in buildings)
		{
			mapBuildingImage.OnManagerExpChange();
		}
	}

	public UIPanel InfoPanel
	{
		get
		{
			return Elements.Get<UIPanel>("infoPanel");
		}
	}
	
	public MapBuildingImage SelectedBuilding
	{
		get
		{
			return _selectedBuilding;
		}
	}
	
	/// <summary>
	/// The getter fetches the map and drag-scale components itself when they are not set yet, so
	/// the scale can be read before Start; the setter has no such fallback.
	/// </summary>
	public float MapScale
	{
		get
		{
			if (_dragScaleScript == null)
			{
				_map = Elements.Get<Selravex.UI.SelravexUITexture>("map");
				_dragScaleScript = Elements.Get<SelravexUIDragScaleWidget>("map");
			}
			
			return _dragScaleScript.WidgetScale;
		}
		set
		{
			_dragScaleScript.WidgetScale = value;
		}
	}
	
	/// <summary>
	/// Hooked to the map's onChange in Start; saves the current offset and zoom together.
	/// </summary>
	private void PositionToSettings()
	{
		Settings.Instance.SetMapPosition(MapPosition, MapScale);
	}
	
	public Vector3 MapPosition
	{
		get
		{
			return _map.transform.localPosition;
		}
		set
		{
			_map.transform.localPosition = value;
		}
	}
	
	public void ZoomMap(float delta)
	{
		_dragScaleScript.OnScroll(delta);
	}
	
	private void OnClickMap(GameObject go)
	{
		unselectBuilding();
	}
	
	/// <summary>
	/// Map clicks go through the overload with centerIfSelected false, so clicking the selected
	/// building again deselects it. The sound plays only for unlocked buildings.
	/// </summary>
	private void OnClickBuilding(GameObject go)
	{
		MapBuildingImage building = go.GetComponent<MapBuildingImage>();
		SelectBuilding(building);

		if (!building.BuildingData.Parm.Locked)
		{
			PlayBuildingSound(building.BuildingData.Type);
		}
	}
	
	/// <summary>
	/// Finds the image by data identity and does nothing if no image holds this object.
	/// centerIfSelected is true here, so a building that is already selected is only re-centred.
	/// </summary>
	public void SelectBuilding(Building building, bool keepSelection = false)
	{
		MapBuildingImage findedBuilding = buildings.Find((bld) => bld.BuildingData == building);
		
		if (findedBuilding != null)
		{
			SelectBuilding(findedBuilding, true, keepSelection);
		}
	}

	/// <summary>
	/// Locked buildings only show the coming-soon dialog; otherwise the map always centres on b.
	/// Example: a click on the already selected b, with keepSelection false, clears b.Selected and
	/// sets _selectedBuilding to null, and ShowButtons is still called. With keepSelection true, b
	/// stays selected.
	/// </summary>
	private void SelectBuilding(MapBuildingImage b, bool centerIfSelected = false, bool keepSelection = false)
	{
		if (b.BuildingData.Parm.Locked)
		{
			Utils.ShowComingSoonDialog();
		}
		else
		{
			CenterOnBuilding(b);
			
			if (!centerIfSelected || _selectedBuilding != b)
			{
				bool doublePositionIndex = false;
				if (_selectedBuilding != null)
				{
					_selectedBuilding.Selected = false;
					
					// Two different images with the same data means the selection moved between
					// slots that share the first closed training field.
					if (_selectedBuilding != b && _selectedBuilding.BuildingData == b.BuildingData)
					{
						doublePositionIndex = true;
					}
				}
				
				if (_selectedBuilding != b || keepSelection)
				{
					_selectedBuilding = b;
					b.Selected = true;
					
					// For an unopened field, the shared TrainingField records which slot the
					// player picked.
					if (b.BuildingData.Type == eBuildingType.TRAINING_FIELD && b.BuildingData.Level == 0)
					{
						(b.BuildingData as TrainingField).PositionIndex = b.PositionIndex;
						
					}
				}
				else
				{
					_selectedBuilding = null;
				}

				// The second argument is false when the selection moved between two images that
				// share one data object.
				BottomMenu.Instance.ShowButtons(b.BuildingData, !doublePositionIndex);
			}
		}
	}

	public void CenterOnBuilding(Building building)
	{
		MapBuildingImage findedBuilding = buildings.Find((bld) => bld.BuildingData == building);
		if (findedBuilding != null)
		{
			CenterOnBuilding(findedBuilding);
		}
	}
	
	/// <summary>
	/// Converts the world point into the map parent's space and moves the map by it.
	/// ConstrainToBounds then clamps the move, the clamped target is recorded, the old position is
	/// restored, and the map tweens to the target.
	/// </summary>
	public void CenterOnWorldPoint(Vector3 point)
	{
		point = _map.transform.parent.InverseTransformPoint(point);
		Vector3 oldPosition = _map.transform.localPosition;
		_map.transform.localPosition -= point;
		_dragScaleScript.ConstrainToBounds();
		Vector3 newPosition = _map.transform.localPosition;
		_map.transform.localPosition = oldPosition;
		
		TweenPosition.Begin(_map.gameObject, Vector3.Distance(oldPosition, newPosition)/centerOnBuldingSpeed, newPosition);
	}
	
	/// <summary>
	/// Same steps as CenterOnWorldPoint. The target is the texture's local position raised by half
	/// its height, mapped from the texture's parent space into the map parent's space.
	/// </summary>
	public void CenterOnBuilding(MapBuildingImage b)
	{
		Vector3 localWorldPoint = Utils.TransformPoint(
			b.BuildingTexture.transform.parent, 
			_map.transform.parent, 
			b.BuildingTexture.transform.localPosition.x, 
			b.BuildingTexture.transform.localPosition.y + b.BuildingTexture.height/2, 
			0);
		Vector3 oldPosition = _map.transform.localPosition;
		_map.transform.localPosition -= localWorldPoint;
		_dragScaleScript.ConstrainToBounds();
		Vector3 newPosition = _map.transform.localPosition;
		_map.transform.localPosition = oldPosition;
		
		TweenPosition.Begin(_map.gameObject, Vector3.Distance(oldPosition, newPosition)/centerOnBuldingSpeed, newPosition);
	}
	
	/// <summary>
	/// RemoveButtons runs even when nothing was selected.
	/// </summary>
	public void unselectBuilding()
	{
		if (_selectedBuilding != null)
		{
			_selectedBuilding.Selected = false;
			_selectedBuilding = null;
		}
		
		BottomMenu.Instance.RemoveButtons();
	}
	
	/// <summary>
	/// The null default lets this be called without event arguments.
	/// </summary>
	private void OnFormChanged(CallEventArgs e = null)
	{
		foreach (MapBuildingImage building in buildings)
		{
			building.UpdateColors();
		}
	}
	
	/// <summary>
	/// Building types without a case keep the generic click sound.
	/// </summary>
	private void PlayBuildingSound(eBuildingType type)
	{
		string soundName = GlobalVars.SoundClickBuilding;
		switch (type)
		{
		case eBuildingType.STADIUM:
			soundName = GlobalVars.SoundClickStadium;
			break;
			
		case eBuildingType.TRAINING_FIELD:
			soundName = GlobalVars.SoundClickTrainingField;
			break;
			
		case eBuildingType.OFFICE:
			soundName = GlobalVars.SoundClickOffice;
			break;
			
		case eBuildingType.SHOP:
			soundName = GlobalVars.SoundClickStore;
			break;
		}
		
		SoundManager.Instance.PlayFX(soundName);
	}
	
	/// <summary>
	/// buildings holds every image, training fields included, because InitializeBuilding adds them
	/// all; trainingFields holds only the field images.
	/// </summary>
	private SelravexUIDragScaleWidget _dragScaleScript;
	private List<MapBuildingImage> buildings;
	private List<MapBuildingImage> trainingFields;
	
	/////////////////////////////
	/// Pivates
	// private
	private Selravex.UI.SelravexUITexture _map;
	private MapBuildingImage _selectedBuilding;
	
	private EventShowPanel _eventPanel;
}
