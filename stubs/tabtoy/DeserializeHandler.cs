// Stand-in for tabtoy's C# runtime DeserializeHandler (tabtoy table exporter): the generated per-type Deserialize methods.
namespace tabtoy
{
    public delegate void DeserializeHandler<T>(T ins, DataReader reader);
}
