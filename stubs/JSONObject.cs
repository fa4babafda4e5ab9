// Stand-in for the JSONObject library: a JSON value over System.Text.Json.Nodes, which does all
// parsing and writing.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject
{
    private static readonly JsonSerializerOptions Indented = new JsonSerializerOptions { WriteIndented = true };

    private readonly JsonNode _node;

    public JSONObject(string json)
    {
        _node = JsonNode.Parse(json);
    }

    private JSONObject(JsonNode node)
    {
        _node = node;
    }

    /// <summary>
    /// A new empty object.
    /// </summary>
    public static JSONObject obj => new JSONObject(new JsonObject());

    /// <summary>
    /// A new empty array.
    /// </summary>
    public static JSONObject arr => new JSONObject(new JsonArray());

    /// <summary>
    /// The field's value; null when there is none.
    /// </summary>
    public JSONObject this[string name] => _node.AsObject().TryGetPropertyValue(name, out JsonNode value) ? Wrap(value) : null;

    public JSONObject this[int index] => Wrap(_node.AsArray()[index]);

    /// <summary>
    /// The array's items.
    /// </summary>
    public List<JSONObject> list => _node.AsArray().Select(Wrap).ToList();

    public int Count => _node is JsonObject o ? o.Count : _node.AsArray().Count;

    public float n => _node.GetValue<float>();

    /// <summary>
    /// Adds the value itself, so later changes to it show here.
    /// </summary>
    public void AddField(string name, JSONObject value) => _node.AsObject().Add(name, value._node);
    public void AddField(string name, float value) => _node.AsObject().Add(name, value);
    public void Add(JSONObject value) => _node.AsArray().Add(value._node);
    public void Add(float value) => _node.AsArray().Add(value);

    public override string ToString() => _node.ToJsonString();
    public string ToString(bool pretty) => pretty ? _node.ToJsonString(Indented) : ToString();

    private static JSONObject Wrap(JsonNode node) => node == null ? null : new JSONObject(node);
}
