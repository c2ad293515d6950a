/*
 * Fetches the server address and related settings over HTTP at startup and stores them in Define.
 * GetContent runs only while a required Define value is still empty or zero, counts its attempts,
 * and switches to a second gateway address after the third. httpCallback fills Define from the
 * JSON msg object when result is 1; any other result or any parse error shows a message box whose
 * retry button calls GetContent again.
 */
using System;
using UnityEngine;
using Demo.Common.Model;
using Demo.Common.View;
using LitJson;
using Demo.Lib;
using SdkConnect;
using Demo.Common.Network;

public class HttpGetGameConfig:MonoBehaviour {
	public struct ServerInfo{
		public string ip;
		public int port;
		public int amount;
	}
	public static string YYServerId=String.Empty;
	int getTimes;
	void Awake () {
		Debug.Log(String.Empty);
	}

	void Start () {
		GetContent (null);
	}
	private void GetContent(GameObject go){
		getTimes++;
		if (Define.serverIp==string.Empty||Define.serverPort==0
			||Define.hostName==string.Empty||Define.WebService==string.Empty
			||Define.PopupAdUrl==string.Empty) {
			Window_Waiting.Show (1, "正在拉取游戏配置");
			string phone=SdkConnect.SdkOthers.getPhoneModel();
			int cpsid = SdkConnect.SdkOthers.getCpsID();
			string pf = SdkConnect.SdkOthers.getPlatform();
			short ver = CalcUtil.GetServerVersion();
			short verS = CalcUtil.GetServerVersionLittle();
			string url=String.Format("http://services.gameconfig.example/gateway.php?cpsId={0}&pf={1}&ver={2}&verS={3}&phone={4}",cpsid,pf,ver,verS,phone);
			// getTimes is raised before this check, so the first three attempts use the first
			// address and the fourth and later use the second.
			if (getTimes>3) {
				url=string.Format("http://203.0.113.10/gateway.php?cpsId={0}&pf={1}&ver={2}&verS={3}&phone={4}",cpsid,pf,ver,verS,phone);
			}
			Debug.LogError("-=-=-=-=-=-urlurl=-=-=-=-=-=-=-=  "+url);

			StartCoroutine(NetUtil.HttpGet(url,httpCallback));
		}
	}
	private void httpCallback(string text){
		try {
			Window_Waiting.Close ();
			JsonData resultObj=JsonMapper.ToObject(text);
			if((int)resultObj["result"]==1){
			
				ServerInfo _serverInfo=new ServerInfo();
				_serverInfo.ip=((object)resultObj["msg"]["ip"]).ToString();
				_serverInfo.port=int.Parse(((object)resultObj["msg"]["port"]).ToString());
				Define.serverIp=_serverInfo.ip;
				Define.serverPort=_serverInfo.port;
				Define.hostName=((object)resultObj["msg"]["hostname"]).ToString();
				Define.WebService=((object)resultObj["msg"]["webService"]).ToString();
				Define.PopupAdUrl=((object)resultObj["msg"]["popupAdUrl"]).ToString();
				// gatewayTag and isShiming are optional: a missing value is ignored and the fields
				// above stay set, but if gatewayTag fails, isShiming is not read.
				try {
					Define.gatewayTag=((object)resultObj["msg"]["gatewayTag"]).ToString();
					// isShiMing is true only for the value 1.
					Define.isShiMing=int.Parse(((object)resultObj["msg"]["isShiming"]).ToString())==1;
				} catch (Exception) {
					
				}
				Window_Guest.SetVersionText(StrUtil.GetVersionText());
				Window_Guest.SetShiMingWidget();
			}else{
				MessageBox.Show("获取数据失败","获取服务器信息失败，请检查网络",1,"重新拉取",GetContent,null,"确认");
			}
		} catch (Exception e) {
			Debug.LogError(" e "+e);
			MessageBox.Show("获取数据失败","获取服务器信息失败，请检查网络",1,"重新拉取",GetContent,null,"确认");
		}
	}
	/// <summary>
	/// Stores cpsId and tuid from the JSON reply as integers; a parse failure is only logged.
	/// </summary>
	private void httpCPSIDCallback(string text){
		
		try{
			JsonData resultObj=JsonMapper.ToObject(text);
			LocalStorage.SetInt("defaultCpsid",int.Parse(((object)resultObj["cpsId"]).ToString()));
			LocalStorage.SetInt("tuid",int.Parse(((object)resultObj["tuid"]).ToString()));
		}catch(Exception e){
			Debug.LogError(" e "+e);
		}
	}
}
