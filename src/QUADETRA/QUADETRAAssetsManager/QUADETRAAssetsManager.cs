// The namespace is imported by CrossPromotion; nothing in it is used.
namespace QUADETRA.QUADETRAAssetsManager
{
}
