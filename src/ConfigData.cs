/*
 * Holds shared static settings: folder paths built from Application.dataPath when the class is
 * first used, a comma character and a file name.
 */
using UnityEngine;

public class ConfigData : MonoBehaviour
{
   public static string urlPath = Application.dataPath + "/Excel";

   public static string lbRes = Application.dataPath + @"/Resources/LB/";

   public static string cgRes = Application.dataPath + "/Resources/CG/";

   public static string allRes = Application.dataPath + "/Resources/All/";

   public static char fhPJ = ',';

   public static string fileName = "Data";

}
