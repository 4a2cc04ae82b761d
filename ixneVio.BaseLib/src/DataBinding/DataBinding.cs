namespace ixneVio.BaseLib.DataBinding
{
}
