/*
 * Sets up the scene for the selected mission mode and level. Awake turns on the saved vehicle,
 * applies its saved colour material and places it at the level's start pose. Awake then turns on
 * the matching Level object and sets the skybox and light for the mode. OnEnable, which runs after
 * Awake, swaps the environment materials for the mode. Modes 1 to 3 and levels are 1-based, so
 * arrays are indexed with value - 1.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public GameObject[] CarsList;
    public MeshRenderer[] CarsBodyList;
    public Material[] CarColorList;
    public GameObject[] LevelList;
    public Level currlevel;
    int CarIndex;

    public GameObject[] env;
    public GameObject[] envBase;

    public Material[] envMat;
    public Material[] envBaseMat;

    [HideInInspector]
    public Material carColorGen;

    public Material[] skyList;

    public Color[] lightColorList;
    public Skybox mainCamSkybox;
    public Light directionalLight;
    public Transform[] CarInitPos;

    void OnEnable()
    {
        Env_TexturesChanges();
    }


    void Env_TexturesChanges()
    {
        for (int i = 0; i < env.Length; i++)
        {
            // Mode 1 uses envMat[0], mode 2 uses envMat[1], and so on. The same rule applies to
            // envBaseMat.
            env[i].GetComponent<MeshRenderer>().material = envMat[(UIController.SelectedMissionMode - 1)];
        }
        for (int j = 0; j < envBase.Length; j++)
        {
            envBase[j].GetComponent<MeshRenderer>().material = envBaseMat[(UIController.SelectedMissionMode - 1)];
        }
    }
    void Awake()
    {
        CarEnable();
        CheckLevelToEnable();
        ChangeSkyBox();
    }

    void ChangeSkyBox()
    {
        int prosonalMissionNo = UIController.SelectedMissionMode;
        // The three cases do the same thing. Any other mode leaves the sky and light unchanged.
        switch (prosonalMissionNo)
        {
            case 1:
                // SKY Changes 
                mainCamSkybox.material = skyList[prosonalMissionNo - 1];
                // Light Chanages 
                directionalLight.color = lightColorList[prosonalMissionNo - 1];
                break;
            case 2:
                // SKY Changes 
                mainCamSkybox.material = skyList[prosonalMissionNo - 1];
                // Light Chanages 
                directionalLight.color = lightColorList[prosonalMissionNo - 1];
                break;

            case 3:
                // SKY Changes 
                mainCamSkybox.material = skyList[prosonalMissionNo - 1];
                // Light Chanages 
                directionalLight.color = lightColorList[prosonalMissionNo - 1];
                break;
        }
    }

    void CarEnable()
    {
        CarIndex = PlayerPrefs.GetInt("SelectedVehicle", 0);
        CarsList[CarIndex].SetActive(true);
        // CarColorChange reads CarIndex, so it must run after CarIndex is set above.
        CarColorChange();

        // Level 1 uses CarInitPos[0]. Local values are copied, so the pose is relative to the
        // car's parent.
        CarsList[CarIndex].transform.localPosition = CarInitPos[UIController.SelectedLevel - 1].localPosition;
        CarsList[CarIndex].transform.localEulerAngles = CarInitPos[UIController.SelectedLevel - 1].localEulerAngles;
    }

    public void CarColorChange()
    {
        int indexVal = PlayerPrefs.GetInt("SelectedVehicleColor", 0);
        Material mat = CarColorList[indexVal];
        carColorGen = mat;
        // Setting sharedMaterial changes the renderer's shared material reference. carColorGen
        // keeps the same material so other code can read it.
        CarsBodyList[CarIndex].sharedMaterial = mat;
    }

    void CheckLevelToEnable()
    {
        // Levels are stored ten per mode in LevelList. For example, mode 2, level 3 gives Cal 13
        // and enables LevelList[12].
        int Cal = 0;
        if (UIController.SelectedMissionMode == 1)
        {
            Cal = UIController.SelectedLevel;
        }
        else if (UIController.SelectedMissionMode == 2)
        {
            Cal = 10 + UIController.SelectedLevel;
        }
        else if (UIController.SelectedMissionMode == 3)
        {
            Cal = 20 + UIController.SelectedLevel;
        }
        LevelList[Cal - 1].SetActive(true);
        currlevel = LevelList[Cal - 1].GetComponent<Level>();
    }
}
