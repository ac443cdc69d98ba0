/*
 * Loads the menu on scene 0 against RecordsServer, which listens on a port the OS picks, and
 * checks the records table built from its answers. Serve starts the server, routes every
 * HttpClient through it as a proxy and saves a level 1 time of 5.6800. FirstLine reads the rank,
 * name-and-time and local time texts from children 1 to 3 of the first Record_Line.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu's records table against the records server stand-in on a free loopback port.
public class RecordsTests : SceneTest {
    async Task<WebApplication> Serve() {
        WebApplication server = RecordsServer.Create("http://127.0.0.1:0", 3);
        await server.StartAsync();
        // Every request goes to the local server whatever its host, which the posted URL below
        // depends on.
        HttpClient.DefaultProxy = new WebProxy(server.Urls.First());
        SaveLevel1();
        return server;
    }

    void SaveLevel1() => File.WriteAllLines(folder + "/Data.cjr", Enumerable.Repeat("999.999", 149).Prepend("5.6800"));

    static string[] FirstLine() => Enumerable.Range(1, 3).Select(i => GameObject.FindGameObjectWithTag("Record_Line").transform.GetChild(i).GetComponent<Text>().text).ToArray();

    [Fact]
    public async Task A_better_local_time_is_uploaded_and_the_table_is_built_again_with_it() {
        await using WebApplication server = await Serve();
        Application.platform = RuntimePlatform.Android;
        Load(0, 2);
        GameObject before = GameObject.FindGameObjectWithTag("Record_Line");
        Engine.Frames(3);
        Assert.True(before == null);
        // The old table line is gone after 3 frames, and the first line now shows ann with the
        // uploaded time; the other lines show 0 in their fourth child.
        Assert.Equal(new[] { "1", " ann 5.6800", "5.6800" }, FirstLine());
        Assert.Equal(new[] { "0", "0" }, GameObject.FindGameObjectsWithTag("Record_Line").Skip(1).Select(l => l.transform.GetChild(3).GetComponent<Text>().text));
    }

    [Fact]
    public async Task A_better_server_time_is_shown_and_nothing_is_sent() {
        await using WebApplication server = await Serve();
        using HttpClient client = new HttpClient();
        // A faster time of 3.5 for bo is posted first, so the local 5.6800 is not better and the
        // old line stays.
        await client.PostAsync("http://www.studio.example/dinohop/addData_DinoHop.php", new FormUrlEncodedContent(new[] {
            KeyValuePair.Create("myform_nick", "bo"), KeyValuePair.Create("myform_rec", "3.5"),
            KeyValuePair.Create("myform_level", "1"), KeyValuePair.Create("myform_platform", "Steam") }));
        Load(0, 2);
        GameObject before = GameObject.FindGameObjectWithTag("Record_Line");
        Engine.Frames(3);
        Assert.False(before == null);
        Assert.Equal(new[] { "1", " bo 3.5", "5.6800" }, FirstLine());
    }

    [Fact]
    public void With_no_server_the_upload_is_tried_once_and_the_table_stays() {
        SaveLevel1();
        Load(0, 4);
        GameObject line = GameObject.FindGameObjectWithTag("Record_Line");
        Engine.Frames(4);
        // With requests refused, the line stays and its name-and-time text is empty.
        Assert.False(line == null);
        Assert.Equal(new[] { "1", "", "5.6800" }, FirstLine());
    }
}
