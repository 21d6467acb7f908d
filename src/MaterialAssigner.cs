/*
 * Holds a pool of materials for each surface kind and gives the passed renderer one of them at
 * random. AssignMaterial calls it through States.i.MatAs.
 */
using UnityEngine;

public class MaterialAssigner : MonoBehaviour
{

    public Material[] HouseWall, HouseRoof, HousePath, HouseAccent, Road;


    public void AssignWall(Renderer _rend)
    {
        // Integer Random.Range excludes Length, so the index stays between 0 and Length-1 and each
        // material is equally likely.
        int randomSelect = Random.Range(0, HouseWall.Length);
        _rend.material = HouseWall[randomSelect];
    }
    public void AssignRoof(Renderer _rend)
    {
        int randomSelect = Random.Range(0, HouseRoof.Length);
        _rend.material = HouseRoof[randomSelect];
    }
    public void AssignPath(Renderer _rend)
    {
        int randomSelect = Random.Range(0, HousePath.Length);
        _rend.material = HousePath[randomSelect];
    }
    public void AssignAccent(Renderer _rend)
    {
        int randomSelect = Random.Range(0, HouseAccent.Length);
        _rend.material = HouseAccent[randomSelect];
    }

    public void AssignRoad(Renderer _rend)
    {
        int randomSelect = Random.Range(0, Road.Length);
        _rend.material = Road[randomSelect];
    }

}
