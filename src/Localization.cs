using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

/// <summary>
/// Loads every text for the chosen language from Resources/localize/&lt;language&gt; into a lookup
/// table.
/// </summary>
public class Localization : Singleton<Localization>{
    private static Dictionary<string, string> _gameTexts;
    
	void Awake() {
		Synchronize ();
	}

	public static void Synchronize() {
		if(_gameTexts!=null){
			_gameTexts.Clear ();//vide les élément
			_gameTexts=null;
		}
		
		//récupere la langue dans les prefs, english par defaut
		string gameLanguage = PlayerPrefs.GetString("ppKeyLanguage", SystemLanguage.English.ToString());
		
		// chargement du fichier de traduction
		string ressource= Resources.Load<TextAsset>("localize/"+gameLanguage).text;
		//transforme le text en JSON 
        JSONNode jsonNodeGame= JSON.Parse(ressource);
        int nbKeyGame=jsonNodeGame.Count;
        _gameTexts= new Dictionary<string,string>(nbKeyGame); //initialisation de la hashtable avec le nb de clés
        for(int i = 0; i < nbKeyGame; i++ ){
            // Each entry is a [key, value] pair. A key that appears twice makes Add throw.
            JSONArray jsonArray=jsonNodeGame[i].AsArray;
            _gameTexts.Add(jsonArray[0].Value,jsonArray[1].Value); //ajout des la hashtable la clé, la valeur
        }
	}

    //récupère le texte
    public static string GetText(string key) {
        return Instance.GetTextByKey (key,null);
	}
    
    //récupère le texte avec ses arguments
    public static string GetText(string key,params object[] args) {
        return Instance.GetTextByKey (key,args);
	}
    
	public string GetTextByKey(string key,params object[] args){
		if(_gameTexts!=null && _gameTexts.ContainsKey(key)){
			// Arguments are applied only when the text contains "{0}"; otherwise they are ignored.
			if(_gameTexts[key].Contains("{0}") && args != null){ //on remplace les {0} présents dans la valeur par le texte en arguments
				return string.Format(_gameTexts[key],args);
			}
		return _gameTexts[key];
		}
		// A missing key returns the key wrapped in "#" so it stands out on screen.
		return "#"+key+"#";
	}
}
