// The namespace is imported by ScoreCalculator, PurchaseManager and ToggleSoundScript; nothing in it is used.
namespace QUADETRA.QUADETRAAudio
{
}
