/*
 * A component that only holds a ServerConfig for the scene.
 */
using Common;
using UnityEngine;


public class ServerConfigObj : MonoBehaviour
{
    public ServerConfig myServerConfig;
}
