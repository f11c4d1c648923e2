using UnityEngine;

public class Poly : MonoBehaviour {

  public Mesh mesh ;
  // Use this for initialization
  void Start () {
  }
  
  // Update is called once per frame
  void Update () {
  }
}
