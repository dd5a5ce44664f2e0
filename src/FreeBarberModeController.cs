/*
 * Builds one of five free-mode barber tasks when the scene starts and handles leaving or replaying
 * it. Start picks the task number: the saved one after a restart, otherwise a random one.
 * GenaratePrefab then instantiates the matching Resources prefab and hands a beard or board
 * transform to GameManager, or sets up a HairToolController for case 5. It also turns on that
 * task's UI buttons and sets the scroll item count and camera flags. RestartFreeMode saves the
 * number and a restart flag for the next Start to read, while SubmitFreeMode and MenuFreeMode
 * clear the flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FreeBarberModeController : MonoBehaviour
{
    public static FreeBarberModeController instance;
    /// <summary>
    /// Resources paths loaded by GenaratePrefab: cases 1 to 5 use BeardCutLoad, beardCutWidRazor,
    /// beardCutWidScissor, hairCut and hairCutScissor, in that order.
    /// </summary>
    public string BeardCutLoad;
    public string beardCutWidRazor;
    public string beardCutWidScissor;
    public string hairCut;
    public string hairCutScissor;
    /// <summary>
    /// Board prefabs for case 4; one of the two is picked at random each time.
    /// </summary>
    public string pathForTask2;
    public string pathForTask1;
    /// <summary>
    /// Copied into the HairToolController that case 5 adds at run time.
    /// </summary>
    public List<GameObject> uibuttonsForhairToolController;
    /// <summary>
    /// Indexed directly by ActiveUiButtons; case 3 reaches index 8, so the list needs at least nine
    /// entries.
    /// </summary>
    public List<GameObject> alluiButtons;
    public GameObject viewport;
    public GameObject Camera;
    /// <summary>
    /// Set on Start: the saved task after a restart, else a random one from 1 to 5.
    /// </summary>
    private int randomSelectonOfTypeTask;

    private void OnEnable()
    {
        // Assigned on every enable with no duplicate check, so the most recently enabled
        // controller is the one other code reaches.
        instance = this;
    }

    void Awake()
    {
    }

    void Start()
    {
        // Range with int arguments excludes the upper bound, so a fresh pick is 1 to 5. After a
        // restart the saved number is read instead; if that key was never written, GetInt returns
        // 0, which matches no case in GenaratePrefab.
        randomSelectonOfTypeTask = PlayerPrefs.GetInt(Utility.IsRestartFreeMode, 0) == 1 ? PlayerPrefs.GetInt(Utility.FREEMODE_RANDOMNUMBER) : UnityEngine.Random.Range(1, 6);
        GenaratePrefab();
    }

    public void GenaratePrefab()
    {
        GameObject createPrefabForFreeMode = null;
        Debug.Log("1" + randomSelectonOfTypeTask);
        switch (randomSelectonOfTypeTask)
        {
            case 1:
                Debug.Log("1");
                createPrefabForFreeMode = (GameObject)Instantiate(Resources.Load(BeardCutLoad));
                // In this prefab the beard root is child 1 of the first child; as in every beard
                // case, beardParent is assigned before GetAllBeardDetails runs.
                GameManager.instance.beardParent = createPrefabForFreeMode.transform.GetChild(0).GetChild(1);
                GameManager.instance.GetAllBeardDetails();
                ActiveUiButtons(0);
                ActiveUiButtons(1);
                ActiveUiButtons(2);
                ActiveUiButtons(3);
                ActiveUiButtons(4);
                ActiveUiButtons(5);
                // The scroll item count matches the number of buttons turned on above, six here.
                viewport.GetComponent<ScrollController>().noOfItems = 6;
                Camera.GetComponent<RotateFace>().canRotateXAngle = true;
                // The beard cases 1 to 3 clamp the Y angle, while the hair cases 4 and 5 leave it
                // unclamped.
                Camera.GetComponent<RotateFace>().canClampYAngle = true;
                break;
            case 2:
                Debug.Log("2");
                createPrefabForFreeMode = (GameObject)Instantiate(Resources.Load(beardCutWidRazor));
                GameManager.instance.beardParent = createPrefabForFreeMode.transform.GetChild(3);
                GameManager.instance.GetAllBeardDetails();
                ActiveUiButtons(0);
                ActiveUiButtons(1);
                ActiveUiButtons(2);
                viewport.GetComponent<ScrollController>().noOfItems = 3;
                Camera.GetComponent<RotateFace>().canRotateXAngle = true;
                Camera.GetComponent<RotateFace>().canClampYAngle = true;
                break;
            case 3:
                Debug.Log("3");
                createPrefabForFreeMode = (GameObject)Instantiate(Resources.Load(beardCutWidScissor));
                Debug.Log(createPrefabForFreeMode.transform.GetChild(3).gameObject.name);
                GameManager.instance.beardParent = createPrefabForFreeMode.transform.GetChild(3);
                GameManager.instance.GetAllBeardDetails();
                ActiveUiButtons(0);
                ActiveUiButtons(1);
                ActiveUiButtons(2);
                ActiveUiButtons(8);
                viewport.GetComponent<ScrollController>().noOfItems = 4;
                Camera.GetComponent<RotateFace>().canRotateXAngle = true;
                Camera.GetComponent<RotateFace>().canClampYAngle = true;
                break;
            case 4:
                Debug.Log("4");
                createPrefabForFreeMode = (GameObject)Instantiate(Resources.Load(hairCut));

                // Range(0, 2) yields 0 or 1; 1 loads pathForTask2 and 0 loads pathForTask1.
                int getRandomlyBoard = UnityEngine.Random.Range(0, 2);
                GameObject BoardRef;
                if (getRandomlyBoard == 1)
                {
                    BoardRef = (GameObject)Instantiate(Resources.Load(pathForTask2));
                }

                else
                {
                    BoardRef = (GameObject)Instantiate(Resources.Load(pathForTask1));
                }
                // Here beardParent is the board, not the hair prefab, whose reference stays only
                // in the local variable.
                GameManager.instance.beardParent = BoardRef.transform;
                GameManager.instance.GetAllBeardDetails();
                ActiveUiButtons(0);
                ActiveUiButtons(1);
                ActiveUiButtons(2);
                viewport.GetComponent<ScrollController>().noOfItems = 3;
                Camera.GetComponent<RotateFace>().canRotateXAngle = true;
                Camera.GetComponent<RotateFace>().canClampYAngle = false;
                break;
            case 5:
                Debug.Log("5");
                createPrefabForFreeMode = (GameObject)Instantiate(Resources.Load(hairCutScissor));
                // The component is added per run rather than placed in the scene, so its uiTools
                // list is built here from the inspector list before use.
                var hairToolController = gameObject.AddComponent<HairToolController>();
                hairToolController.uiTools = new List<GameObject>();
                foreach (GameObject tool in uibuttonsForhairToolController)
                {
                    Debug.Log(tool.name);

                    hairToolController.uiTools.Add(tool);
                }
                // The short hair root is child 4 of the prefab, and Countinghair is called only
                // after it is assigned.
                this.gameObject.GetComponent<HairToolController>().allShortHairParent = createPrefabForFreeMode.transform.GetChild(4).gameObject;
                this.gameObject.GetComponent<HairToolController>().Countinghair();
                // Case 5 turns on no buttons from alluiButtons and shows a single scroll item.
                viewport.GetComponent<ScrollController>().noOfItems = 1;
                Camera.GetComponent<RotateFace>().canRotateXAngle = true;
                Camera.GetComponent<RotateFace>().canClampYAngle = false;
                break;
        }
    }

    /// <summary>
    /// Only activates; nothing in this class deactivates a button.
    /// </summary>
    public void ActiveUiButtons(int i){
        Debug.Log("askjdlkajdlkdjalsdj...");
        alluiButtons[i].SetActive(true);
    }

    public void SubmitFreeMode()
    {
        // Clears the task counter and the restart flag, so the next free-mode start picks a new
        // random task.
        LevelController.instance.taskCounter = 0;
        SceneManagement.instance.LoadScene(Utility.WELLDONE_SCENE);
        //Set this value to 0 system will generate random number for free mode else system will generate saved number for free mode
        PlayerPrefs.SetInt(Utility.IsRestartFreeMode, 0);
    }

    public void RestartFreeMode()
    {
        //Save random number in PlayerPrefs for next time
        PlayerPrefs.SetInt(Utility.FREEMODE_RANDOMNUMBER, randomSelectonOfTypeTask);
        //Set this value to 1 system will generate saved random number for free mode
        PlayerPrefs.SetInt(Utility.IsRestartFreeMode, 1);
        // Reloading the scene runs Start again, which reads the flag and number saved above and
        // rebuilds the same task.
        SceneManagement.instance.LoadScene(Utility.FREE_MODE);
    }

    public void MenuFreeMode()
    {
        // Same reset as SubmitFreeMode, but it returns to the main menu instead of the well done
        // scene.
        LevelController.instance.taskCounter = 0;
        //Set this value to 0 system will generate random number for free mode else system will genrate saved number for free mode
        PlayerPrefs.SetInt(Utility.IsRestartFreeMode, 0);

        SceneManagement.instance.LoadScene(Utility.MAIN_MENU);
    }
}
