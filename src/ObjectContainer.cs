/*
 * Holds scene references to the girl, makeup, hair, clothing and accessory containers, reachable
 * through the static instance set in Awake. The same kinds of slots repeat for the main and
 * preview view, the DressUp view and the Capture view, with clear and buy panel references at the
 * end. The class has no behaviour beyond registering the instance.
 */
using UnityEngine;

public class ObjectContainer : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake; reading it earlier, or with no ObjectContainer in the scene, yields null.
    /// </summary>
    public static ObjectContainer instance;
    public GameObject makeUpContainer;
    public GameObject makeUpContainerPreview;
    public GameObject girlContainer;    
    public GameObject handsContainer;
    public GameObject girlContainerPreview;
    public GameObject handsContainerPreview;
    public GameObject hairContainer;

    /// <summary>
    /// The DressUp and Capture groups list the same categories in the same order, with separate
    /// shoes and shoes-back containers.
    /// </summary>
    public GameObject makeUpContainerDressUp;
    public GameObject girlContainerDressUp;
    public GameObject handsContainerDressUp;
    public GameObject hairContainerDressUp;
    public GameObject bottomPartsContainerDressUp;
    public GameObject shoesContainerDressUp;
    public GameObject shoesContainerBackDressUp;
    public GameObject dressesContainerDressUp;
    public GameObject beltsContainerDressUp;
    public GameObject tshirtContainerDressUp;
    public GameObject necklaceContainerDressUp;
    public GameObject glassesContainerDressUp;
    public GameObject pursesContainerDressUp;
    public GameObject hairAccessoriesContainerDressUp;
    public GameObject hairAccessories3FrontContainerDressUp;
    public GameObject hairAccessories3BackContainerDressUp;
    public GameObject earingsContainerDressUp;
    public GameObject braceletsContainerDressUp;

    public GameObject makeUpContainerCapture;
    public GameObject girlContainerCapture;
    public GameObject handsContainerCapture;
    public GameObject hairContainerCapture;
    public GameObject bottomPartsContainerCapture;
    public GameObject shoesContainerCapture;
    public GameObject shoesContainerBackCapture;
    public GameObject dressesContainerCapture;
    public GameObject beltsContainerCapture;
    public GameObject tshirtContainerCapture;
    public GameObject necklaceContainerCapture;
    public GameObject glassesContainerCapture;
    public GameObject pursesContainerCapture;
    public GameObject hairAccessoriesContainerCapture;
    public GameObject hairAccessories3FrontContainerCapture;
    public GameObject hairAccessories3BackContainerCapture;
    public GameObject earingsContainerCapture;
    public GameObject braceletsContainerCapture;

    public GameObject clearDressUp;
    public GameObject clearCapture;
    public GameObject buyPanelMain;
    public GameObject buyPanelDressUp;
    void Awake()
    {
        instance = this;
    }

}
