/*
 * Describes one server entry and builds the server list from a LitJson array, indexing elements by
 * position. ParseServers reads Name, WSAddr, HTTPAddr and Enable from each element and logs each
 * entry as it is added.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class Server
{
    public string name;
    public string wsAddr;
    public string httpAddr;
    public bool   enable;

    public Server()
    {

    }

    public static List<Server> ParseServers(JsonData jd)
    {
        List<Server> serverDateList = new List<Server>();
        for(int i = 0; i < jd.Count; ++i)
        {
            Server serverData = new Server()
            {
                name   = jd[i]["Name"].ToString(),
                wsAddr = jd[i]["WSAddr"].ToString(),
                httpAddr = jd[i]["HTTPAddr"].ToString(),
                enable = bool.Parse(jd[i]["Enable"].ToString()),
            };
            serverDateList.Add(serverData);
            Debug.Log(" server.ToString();" + serverData.ToString());
        }
        return serverDateList;
    }

    public override string ToString()
    {
        return "Name: " + name + ", WSAddr: " + wsAddr + ", HTTPAddr: " + httpAddr + ", Enable: " + enable;
    }
}
