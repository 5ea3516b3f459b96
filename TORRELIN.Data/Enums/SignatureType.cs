/*
 * Holds SignatureStepsEnum, with three steps, and SignatureType, with four kinds. Their orders
 * differ: RN is 0 while RNSignature is 1, so map between them by name.
 */
using System.ComponentModel.Design;

namespace TORRELIN.Data.Enums
{
    public enum SignatureStepsEnum
    {
        RN,
        Patient,
        Caregiver
    }

    public enum SignatureType
    {
        PatientSignature,
        RNSignature,
        CaregiverSignature,
        PatientVoice
    }
}
