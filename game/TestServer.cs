/*
 * Pays for hints and answers with the coins kept on the AMS server. Res: 0 working, 1 refused
 * (not enough coins or no server), 2 done.
 */
using UnityEngine;
using System.Collections;
using SylaRiaFramework;

public class TestServer : MonoBehaviour {

	public static TestServer ins;
	public int Res;

	void Awake(){
		ins = this;
	}

	void Start(){
		ServerManager.ins.Next();
	}

	//サーバーのチップを取り直し、足りればn枚引いてサーバーへ戻す
	public IEnumerator SubChip(int n){
		Res = 0;
		yield return StartCoroutine(ServerManager.ins.ServerToLocal());
		if(User.chip < n){
			Res = 1;
			yield break;
		}
		User.chip -= n;
		bool done = false;
		yield return StartCoroutine(ServerManager.ins.LocalToServer(delegate(bool b){ done = b; }));
		if(!done) User.chip += n;
		Res = done ? 2 : 1;
	}
}
