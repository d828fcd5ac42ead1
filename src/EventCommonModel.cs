/*
 * Loads the common event table from a JSON text resource on Awake and serves lookups through the
 * static Instance. Each JSON array element becomes one CommonEvent whose _id is its position in
 * the array, with enums cast from the stored integers. Lookups scan the list by _id or by
 * progression id, and several events can share one progression id.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class EventCommonModel : MonoBehaviour
{

	public class CommonEvent
	{
		public int _id;
        public int _eventProgressionId;
		public int _chapter;
		public int _state;
		public int _avatarId;
		public CommonEventManager.EVENT_LOCATION _eventLoc;
		public CommonEventManager.EVENT_TYPE _eventType;
		public String _dialog;
		public CommonEventManager.EVENT_BUTTON_HIGHLIGHT _buttonType;
		public String _reward;

		public CommonEvent(int id)
		{
			this._id = id;
			// Reward defaults to NONE; the JSON loader then overwrites it with each entry's Reward
			// field.
			this._reward = "NONE";
		}

	}

	public List<CommonEvent> items;

	private static EventCommonModel _instance;
    public static EventCommonModel Instance
	{
		get
		{
			return _instance;
		}
	}

	void Awake ()
	{
		// Each Awake replaces Instance, and the data is ready only after Awake has run.
		_instance = this;
		InitItemData();
	}

	void InitItemData()
	{
		items = new List<CommonEvent>();
		TextAsset _t = Resources.Load<TextAsset>("Assets/Database/EventCommonDialogData");
		items = LoadCommonEventsFromJSON(_t.text);
	}

    public int GetMaxEventProgression()
    {
        // Reads the last entry, so the result is the maximum only if the JSON lists events in
        // rising progression order; an empty list throws.
        return items[items.Count - 1]._eventProgressionId;
    }

    public bool CheckIsEventExist(int eventId)
    {
        for (int i = 0; i < items.Count; ++i)
        {
            if (items[i]._eventProgressionId == eventId)
            {
                return true;
            }
        }
        return false;
    }

	private static List<CommonEvent> LoadCommonEventsFromJSON(string json)
	{
		JsonData _j = JsonMapper.ToObject(json);
		List<CommonEvent> _list = new List<CommonEvent>();

		for (int i = 0; i < _j.Count; ++i)
		{
			CommonEvent _d = new CommonEvent(i);
            _d._eventProgressionId = (int)_j[i]["EventProgressionId"];
			_d._chapter = (int)_j[i]["Chapter"];
			_d._state = (int)_j[i]["EventState"];
			_d._avatarId = (int)_j[i]["AvatarId"];
            _d._eventLoc = (CommonEventManager.EVENT_LOCATION)(int)_j[i]["EventLoc"];
            _d._eventType = (CommonEventManager.EVENT_TYPE)(int)_j[i]["EventType"];
            _d._dialog = (string)_j[i]["Dialog"];
            _d._buttonType = (CommonEventManager.EVENT_BUTTON_HIGHLIGHT)(int)_j[i]["ButtonHighlight"];
            _d._reward = (string)_j[i]["Reward"];
            _list.Add(_d);
            
		}

		return _list;
	}

	public CommonEvent GetEventData(int id)
	{
		for(int i = 0;i<items.Count;++i)
		{
			// Matches on the array position assigned during loading and returns null when no entry
			// has it.
			if(items[i]._id.Equals(id))
			{
				return items[i];
			}
		}
		return null;
	}

    public List<CommonEvent> GetEvents(int state)
	{
        List<CommonEvent> _list = new List<CommonEvent>();
		for(int i = 0;i<items.Count;++i)
		{
            // Collects every event with the given progression id in file order, or returns an
            // empty list when none match.
            if (items[i]._eventProgressionId.Equals(state))
			{
				_list.Add(items[i]);
			}
		}
      return _list;
	}


}
