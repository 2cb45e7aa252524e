/*
 * Keeps only the scene object for the current game mode: PackageInitializer first destroys every
 * package reference that does not belong to GameManager.currentGameMode, then activates the one
 * that does, then calls GameManager.instance.SceneSetup. thisInstance is set in Awake for callers.
 * Unassigned references are skipped at every step, and modes outside the four checked here get no
 * package and lose all four.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class ScenePackageManager : MonoBehaviour
{
    public static ScenePackageManager thisInstance;
    public GameObject referenceMMOPackage;
    public GameObject referenceTDMPackage;
    public GameObject referenceCTPPackage;
    public GameObject referenceBRPackage;

    void Awake()
    {
        thisInstance = this;
    }

    public void PackageInitializer()
    {
        PackageRemover();
        PackageEnabler();
        GameManager.instance.SceneSetup();
    }

    void PackageEnabler()
    {
        // Both survival variants share the MMO package.
        if ((GameManager.currentGameMode == GameManager.GameModeTypes.SurvivalMMO) || (GameManager.currentGameMode == GameManager.GameModeTypes.COOPSurvivalMMO))
        {
            EnablePackage(referenceMMOPackage);
        }
        else if (GameManager.currentGameMode == GameManager.GameModeTypes.TDM)
        {
            EnablePackage(referenceTDMPackage);
        }
        else if (GameManager.currentGameMode == GameManager.GameModeTypes.CTP)
        {
            EnablePackage(referenceCTPPackage);
        }
        else if (GameManager.currentGameMode == GameManager.GameModeTypes.FFA)
        {
            // FFA uses the package held in referenceBRPackage.
            EnablePackage(referenceBRPackage);
        }
    }

    void EnablePackage(GameObject passedPackageGameObject)
    {
        if (passedPackageGameObject != null)
        {
            passedPackageGameObject.SetActive(true);
        }
    }

    void PackageRemover()
    {
        if ((GameManager.currentGameMode != GameManager.GameModeTypes.SurvivalMMO) && (GameManager.currentGameMode != GameManager.GameModeTypes.COOPSurvivalMMO))
        {
            RemovePackage(referenceMMOPackage);
        }

        if (GameManager.currentGameMode != GameManager.GameModeTypes.TDM)
        {
            RemovePackage(referenceTDMPackage);
        }

        if (GameManager.currentGameMode != GameManager.GameModeTypes.CTP)
        {
            RemovePackage(referenceCTPPackage);
        }

        if (GameManager.currentGameMode != GameManager.GameModeTypes.FFA)
        {
            RemovePackage(referenceBRPackage);
        }
    }

    void RemovePackage(GameObject passedPackageGameObject)
    {
        if (passedPackageGameObject != null)
        {
            // Destroy rather than SetActive(false), so a removed package cannot be enabled again
            // in this scene; Unity carries out the destruction after the current update.
            Destroy(passedPackageGameObject);
        }
    }
}
