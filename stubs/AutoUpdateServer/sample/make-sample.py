# Writes this sample catalog for the update service stand-in: updates.json (one service release of the
# main program) and files/Release2027.zip (the package: a zip holding the release's own zip).
# Run: python3 make-sample.py
import zipfile, io, json
payload = io.BytesIO()
with zipfile.ZipFile(payload, 'w') as z:
    z.writestr('setup.txt', 'Service release 2027.1.00 (sample)\n')
with zipfile.ZipFile('files/Release2027.zip', 'w') as z:
    z.writestr('Release2027-setup.zip', payload.getvalue())
updates = [{"UpdateId": "SR-2027-1", "ProductId": "Sage.US.SBS.Zenvato.Zenvato", "VersionId": "2027.1.00",
            "FriendlyName": "Service release 2027.1", "FileName": "Release2027.zip",
            "Description": "<Update ID='Zenvato' InstallerType='ExternalInstaller' RequiresPlan='False'><Importance>1</Importance><LongDescription>Service release 2027.1</LongDescription><DescriptionURL>http://127.0.0.1/notes</DescriptionURL><FileSize>1 KB</FileSize></Update>"}]
json.dump(updates, open('updates.json', 'w'), indent=1)
