/*
 * Picks a lobby server by asking balancer URLs for load figures. RequestLobbyBalance takes a
 * balancer not yet tried, marks it used and fetches its URL with BalancerResponse as the callback.
 * BalancerResponse connects to the lowest-load "host:port" entry, or calls RequestLobbyBalance
 * again when the reply is missing or unusable. When every balancer has been tried, the used list
 * is cleared and a maintenance reconnect dialog is shown.
 */
using System.Collections.Generic;
using selrizo;
using UnityEngine;
using System;

using Newtonsoft.Json;
using System.Text;

namespace Mobile11x11
{
	public class BalanceResponse
	{
		public BalanceResponse() { }

		public string Url { get; set; }
		public float Load { get; set; }
	}

    public class SFSLobby
    {
		public SFSLobby()
		{ }
		
		private string Url { get; set; }
        private float Value { get; set; }
        private bool Used { get; set; }
    }

	public class LobbyBalancer : Singleton<LobbyBalancer> {

        private SelravexHelperWWW _wwwHelper;
        private bool _serverWasChosen;
        private List<SFSBalancerParms.SFSBalanceInfo> _usedBalancers;
		
		public LobbyBalancer()
		{
			_wwwHelper = SelravexHelperWWW.Instance;
			_usedBalancers = new List<SFSBalancerParms.SFSBalanceInfo>();
		}

		public bool ServerWasChosen 
		{ 
			get { return _serverWasChosen; } 
			private set { _serverWasChosen = value; }
		}

        public void RequestLobbyBalance()
        {
            Debug.Log("RequestLobbyBalance");

			SFSBalancerParms.SFSBalanceInfo binfo = Singleton<Globals>.Instance.Parms.Balancers.GetUnusedBalancer(_usedBalancers);
			if (binfo != null)
			{
				Debug.Log(string.Format("binfo != null, binfo url = {0}", binfo.Url));
				
				_usedBalancers.Add(binfo);
				_wwwHelper.ExecWWW(binfo.Url, BalancerResponse);
			}
			else
			{
				Debug.LogWarning(string.Format("LobbyBalancer: Server was not chosen."));
				// Clearing the list lets the next RequestLobbyBalance start over with a random
				// balancer.
				_usedBalancers.Clear();
				ReconnectDialog.Show(ReconnectDialog.ReconnectReason.MAINTANANCE);
				ServerWasChosen = false;
			}
        }

        public void BalancerResponse(object url, WWW www = null)
        {
            if (www != null)
            {
                string jsonStr = System.Text.Encoding.UTF8.GetString(www.bytes);
                Debug.Log(string.Format("Balancer response: {0}", jsonStr));

                Dictionary<string, float> nodeDict = null;
                try
                {
                    // The reply is expected to be a JSON object mapping "host:port" strings to
                    // load numbers; a parse failure is logged and treated as an empty object.
                    nodeDict = JsonConvert.DeserializeObject<Dictionary<string, float>>(jsonStr);
                }
                catch (JsonException e)
                {
                    Debug.LogWarning(string.Format("Balancer response parse failed: {0}", e.Message));
                }
                if (nodeDict == null)
                {
                    nodeDict = new Dictionary<string, float>();
                }
                string serverUrl = string.Empty;
                float minValue = float.MaxValue;

                // Keeps the key with the lowest load; for {"a:9933":0.4,"b:9933":0.2} the server
                // is b. On equal loads the first key enumerated wins.
                foreach (string key in nodeDict.Keys)
                {
                    if (nodeDict[key] < minValue)
                    {
                        minValue = nodeDict[key];
                        serverUrl = key;
                    }
                }

                if (serverUrl != null)
                {
                    // An empty result splits into a single element, so no connection is made and
                    // the next balancer is tried.
                    string[] connectionData = serverUrl.Split(':');
                    if (connectionData != null && connectionData.Length > 1)
                    {
                        Debug.Log(string.Format("Set to {0}:{1}", connectionData[0], connectionData[1]));
                        
                        SFSllxll.Instance.ConnectionSetup(connectionData[0], int.Parse(connectionData[1]));
						ServerWasChosen = true;
                        return;
                    }   
                }
            }
            else
            {
                Debug.Log(string.Format("Balancer response: null"));
            }

            // Reached for a missing, empty or malformed reply; the failed balancer is already
            // marked used, so the next call moves on to another.
            RequestLobbyBalance();
        }

        protected bool GetNextBalancer()
        {
            return true;
        }
    }
}
