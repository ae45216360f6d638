/*
 * Holds parallel per-car arrays of names, models and prices, indexed by car.
 */
using UnityEngine;

public class CarsInfo : MonoBehaviour
{
    public string[] carNames;
    public string[] carModels;
    public int[] carPrices;

}
