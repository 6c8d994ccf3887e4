// Stands in for the third-party and engine libraries whose namespaces are named by using lines but none of whose types are used.
namespace MagicLibrary {}
namespace MWCommon {}
namespace MWControls {}
namespace PropertyGridEx {}
namespace NGUIControls {}
namespace lorneNor {}
namespace GenomeCLI {}
namespace GenomeToolsCLI {}
namespace Genome.Properties.STCP {}
namespace Crownwood.Magic.Controls {}
