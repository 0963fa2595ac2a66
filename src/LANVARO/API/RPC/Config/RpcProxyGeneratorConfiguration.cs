namespace CALRIBEX.LANVARO.API.RPC.Config
{
}
