/*
 * Static list of keys used as one-time flags; DoCache adds a key and reports whether it was new.
 */
using System.Collections.Generic;

public class CACHE {

	public static List<CACHE_ENUM> LIST = new List<CACHE_ENUM>();
	
	public static bool DoCache(CACHE_ENUM key){
		if(!LIST.Contains(key)){
			LIST.Add(key);
			return true;
		}else{
			return false;
		}
	}

	public static void UndoCache(CACHE_ENUM key){
		LIST.Remove(key);
	}
}
