$src = "$PSScriptRoot/../src"
. "$src/Drive.ps1"
. "$src/Discovery.ps1"
. "$src/Core.ps1"
$root = [System.IO.Directory]::CreateTempSubdirectory().FullName
$game = "$root/World of Warcraft"
$null = New-Item "$game/_retail_/WTF/a", "$game/_retail_/Interface/AddOns/b", "$game/_classic_/WTF/a", "$game/_other_/c" -Force

function Get-ZipEntry($version)
{
    "$([System.IO.Compression.ZipFile]::OpenRead((Backup-WoWInstall -Path "$game/$version" -Destination $root)).Entries.FullName | Sort-Object)"
}

$errors = $null
[void] [System.Management.Automation.Language.Parser]::ParseFile("$src/App.ps1", [ref] $null, [ref] $errors)
$results = @(
    "$(Find-WoWInstall -Root $root | Sort-Object)" -eq "$game/_classic_ $game/_retail_"
    (Get-ZipEntry '_retail_') -eq 'Interface/AddOns/b WTF/a'
    (Get-ZipEntry '_classic_') -eq 'WTF/a'
    $errors.Count -eq 0
)
Remove-Item $root -Recurse
$passed = @($results -eq $true).Count
"$passed passed, $(4 - $passed) failed"
exit 4 - $passed
